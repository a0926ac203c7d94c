/*
 * Runs a two-step wizard that imports monitoring-point settings from a delimited text file. Load
 * starts a background parse with the delimiter, header, quote and start-row options, and step 1
 * shows the parsed rows with a status message per row. Step 2 maps file columns onto nine fixed
 * destination fields, runs that mapping on a second worker and previews the converted rows. Finish
 * collects unit codes and saves on a third worker, then shows the returned log. The controller
 * m_importLocationSettings does the parsing, mapping and saving, while the form holds the shared
 * state: the parsed table, the converted table, the column map, the unit list and the step.
 * SetAppState switches controls between busy and idle, and m_disableEvents keeps change handlers
 * quiet while code sets controls.
 */
using DiverOffice.BL;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace DiverOffice.Gui
{
    /// <summary>
    /// Each worker result reaches the form only in its RunWorkerCompleted handler, which runs on
    /// the UI thread, so the form's tables are only ever replaced there.
    /// </summary>
    public class FormImportLocationSettings : Form
    {

        #region Members

        public int m_dataSeriesId = -999;
        /// <summary>
        /// Built by GetImportSettings on the UI thread. It can be empty when only "other" is
        /// checked and its text is empty, because DoWork tests the checkboxes, not this array.
        /// </summary>
        private string[] m_delimiters;
        /// <summary>
        /// Number of items to import
        /// </summary>
        private const int m_numberOfImportItems = 9;

        private DataTable m_actionItemsDiver = new Location().DiverFieldActionItems;

        /// <summary>
        /// Column map
        /// </summary>
        private string[] m_columnMap = new string[m_numberOfImportItems];

        /// <summary>
        /// Unit list
        /// </summary>
        private string[] m_unitList = new string[m_numberOfImportItems];

        // Data table with final data to save in db
        private DataTable m_dataTableFromCsv = new DataTable();

        // Data table with records from imported file
        private DataTable m_dataTableImportData = new DataTable();

        /// <summary>
        /// ImportLocationSettings controller
        /// </summary>
        private ImportLocationSettings m_importLocationSettings = new ImportLocationSettings();

        /// <summary>
        /// Static, so it is shared by every instance of the form. The completion handlers and the
        /// Finish handler send caught exceptions here, and those are logged without any message to
        /// the user.
        /// </summary>
        private static NLog.Logger nLogger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The parse worker is created once in Load and reused. The map and save workers are
        /// replaced by a new instance before each start.
        /// </summary>
        private BackgroundWorker _workerReadAndParseFile;

        /// <summary>
        /// Null until the first Next click creates it. OnFormClosing copes with that through its
        /// null-conditional check.
        /// </summary>
        private BackgroundWorker _workerMapData;

        /// <summary>
        /// Replaced on every Finish. Its DoWork reads m_dataTableFromCsv, m_unitList and
        /// m_columnMap, so these must not change once it has started.
        /// </summary>
        private BackgroundWorker _workerSaveData;

        /// <summary>
        /// Access to current unit
        /// </summary>
        private ApplicationUnitController applicationUnitController;
        /// <summary>
        /// Set while code changes control values itself, so the change handlers skip reparsing and
        /// remapping during that time.
        /// </summary>
        private bool m_disableEvents;

        /// <summary>
        /// A format string whose {0} receives the step number, read by UpdateForm every time the
        /// title is refreshed.
        /// </summary>
        private string m_FormTitle;

        /// <summary>
        /// Import step
        /// </summary>
        private int m_Step = 1;

        /// <summary>
        /// Checked once with File.Exists in Load and read again by the parse worker on every
        /// reparse.
        /// </summary>
        private string m_csvFilename;

        /// <summary>
        /// The parse worker reads this field instead of the checkbox.
        /// </summary>
        private bool m_includesHeader;
        /// <summary>
        /// Copied from checkBoxFieldsEnclosedInQuotes by GetImportSettings before each parse.
        /// </summary>
        private bool m_dataEnclosedInQuotes;

        /// <summary>
        /// A value above zero makes Finish ask for confirmation before saving.
        /// </summary>
        private int m_numErrorsAfterMapping;
        /// <summary>
        /// Used only in the step-2 display-errors label, where it is added to the error count.
        /// </summary>
        private int m_numWarningsAfterMapping;
        /// <summary>
        /// At least 1, given the minimum of numericStartImportAtRow.
        /// </summary>
        private int m_startImportAtRow;
        /// <summary>
        /// Counts consecutive RunWorkerAsync attempts in ProcessReadAndParseData.
        /// </summary>
        private int trycount;
        #endregion Members

        /// <summary>
        /// Takes the path of the file to import. The file is not opened here, and a missing file is
        /// only noticed in Load.
        /// </summary>
        public FormImportLocationSettings(string paramCsvFileName)
        {
            // Must run first: it creates the grid columns renamed below and sets Text, which the
            // title format is built from.
            InitializeComponent();
            // UpdateForm passes this to string.Format with the step number as argument 0. Literal
            // braces in either part would make string.Format throw FormatException.
            m_FormTitle = AppStrings.appTitleImportMonitoringPoints + " " + Text;
            m_csvFilename = paramCsvFileName;
            // Hands the controller the error, warning and OK icons from the form's resources. The
            // status columns of the tables shown here are typed as Image.
            m_importLocationSettings.ErrorSymbol = Properties.Resources.Error16;
            m_importLocationSettings.WarningSymbol = Properties.Resources.Warning16;
            m_importLocationSettings.OkSymbol = Properties.Resources.OK16;
            // Shared unit controller. It supplies the unit tables for the three length-unit combos
            // and the current length unit they start on.
            applicationUnitController = ApplicationUnitController.GetInstance();

            // Columns are looked up by their designer Name, so these keys must match the names set
            // in InitializeComponent.
            dataGridConvertedPreView.Columns["location"].HeaderText = AppStrings.appMonitoringPoint;
            dataGridConvertedPreView.Columns["field_sequence_number"].HeaderText = AppStrings.appDiverFieldSequenceNumber;
            dataGridConvertedPreView.Columns["cablelength"].HeaderText = AppStrings.appCableLength;
            dataGridConvertedPreView.Columns["topofcasing"].HeaderText = AppStrings.appTopOfCasing;
            dataGridConvertedPreView.Columns["field_action_diver"].HeaderText = AppStrings.appDiverFieldAction;
            dataGridConvertedPreView.Columns["field_sample_rate"].HeaderText = AppStrings.appDiverFieldRecordInterval;
            dataGridConvertedPreView.Columns["field_instructions"].HeaderText = AppStrings.appDiverFieldInstructions;
            dataGridConvertedPreView.Columns["maxdifferencemanualmeasurementdiver"].HeaderText = AppStrings.appMaxDifferenceBetweenManualMeasurementAndDiver;
            dataGridConvertedPreView.Columns["field_max_project_time_and_diver_time_difference"].HeaderText = AppStrings.appMaxDifferenceBetweenDiverAndProjectTime;
        }

        /// <summary>
        /// Binds the still empty parse table so the grid is styled before the first result. The
        /// parse completion handler later binds the parser's own table.
        /// </summary>
        private void InitDataGridViewImportData()
        {
            dataGridViewPreviewData.DataSource = m_dataTableImportData;

            dataGridViewPreviewData.AlternatingRowsDefaultCellStyle.BackColor = Color.LightBlue;
            dataGridViewPreviewData.AllowUserToAddRows = false;
            // Fill spreads the columns over the grid's width. The parse completion handler then
            // sets explicit widths for the status and message columns.
            dataGridViewPreviewData.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewPreviewData.RowHeadersVisible = false;
            dataGridViewPreviewData.AllowUserToResizeColumns = false;
        }

        /// <summary>
        /// Builds the schema of the converted table. The designer columns of
        /// dataGridConvertedPreView bind to these names through DataPropertyName.
        /// </summary>
        private void InitDataGridViewLocationSettingsData()
        {
            // The nine destination columns follow the same order as the indices in m_columnMap and
            // m_unitList: location 0 up to the project-versus-diver time difference 8.
            m_dataTableFromCsv.Columns.Add("status", typeof(Image));
            // SetRowFilterError2 filters on this column by name.
            m_dataTableFromCsv.Columns.Add("message", typeof(string));
            // The table built here is shown only until the first mapping finishes. The mapped
            // table that replaces it must use the same column names, or the designer columns find
            // nothing to bind.
            m_dataTableFromCsv.Columns.Add(DestinationMap.location.ToString(), typeof(string));
            m_dataTableFromCsv.Columns.Add(DestinationMap.field_sequence_number.ToString(), typeof(int));

            m_dataTableFromCsv.Columns.Add(DestinationMap.cablelength.ToString(), typeof(decimal));
            m_dataTableFromCsv.Columns.Add(DestinationMap.topofcasing.ToString(), typeof(decimal));
            m_dataTableFromCsv.Columns.Add(DestinationMap.field_action_diver.ToString(), typeof(string));
            m_dataTableFromCsv.Columns.Add(DestinationMap.field_sample_rate.ToString(), typeof(int));
            m_dataTableFromCsv.Columns.Add(DestinationMap.field_instructions.ToString(), typeof(string));
            m_dataTableFromCsv.Columns.Add(DestinationMap.maxdifferencemanualmeasurementdiver.ToString(), typeof(Decimal));
            m_dataTableFromCsv.Columns.Add(DestinationMap.field_max_project_time_and_diver_time_difference.ToString(), typeof(Decimal));
            // Must run after the columns are added, so the grid binds to the full schema.
            dataGridConvertedPreView.DataSource = m_dataTableFromCsv;

            dataGridConvertedPreView.AlternatingRowsDefaultCellStyle.BackColor = Color.LightBlue;
            dataGridConvertedPreView.AllowUserToAddRows = false;
            dataGridConvertedPreView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dataGridConvertedPreView.RowHeadersVisible = false;
            // Also overrides the designer's Automatic sort mode on status2, so no column of the
            // converted grid can be sorted.
            foreach (DataGridViewColumn col in dataGridConvertedPreView.Columns)
            {
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            dataGridConvertedPreView.Columns["message"].Visible = true;
        }

        /// <summary>
        /// Sets the worker thread's UI culture to the application language, so resource strings
        /// built inside the parse use that language.
        /// </summary>
        private void BgWorkerReadAndParseFile_DoWork(object sender, DoWorkEventArgs e)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(LanguageController.GetInstance().GetCurrentLanguage().Extension);
            // The same worker is passed to the controller call below.
            var worker = sender as BackgroundWorker;
            // With no delimiter box checked, no parse runs and the string marker is returned
            // instead of a table.
            if (!checkBoxDelimiterComma.Checked && !checkBoxDelimiterSemiColon.Checked && !checkBoxDelimeterTab.Checked && !checkBoxDelimiterOther.Checked)
            {
                e.Result = "ErrorDelimiter";
                return;
            }

            const int tabIndex = 1;
            var dataTable = m_importLocationSettings.ReadAndParseFile(worker, m_csvFilename, m_includesHeader, m_startImportAtRow, m_delimiters, m_dataEnclosedInQuotes, tabIndex);

            // The completion handler receives either this table or the string marker set above
            // through e.Result.
            e.Result = dataTable;
            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// ProgressBar.Value throws ArgumentOutOfRangeException above Maximum, so reported
        /// percentages are capped.
        /// </summary>
        private void BgWorkerReadAndParseFile_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            toolStripProgressBar1.Value = Math.Min(e.ProgressPercentage, toolStripProgressBar1.Maximum);
        }

        private void BgWorkerReadAndParseFile_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Every path ends in the finally block, whose SetAppState(Idle) re-enables the
            // controls and reapplies the current step's buttons.
            try
            {
                // Any parse error?
                if (e.Error != null)
                {
                    // The worker's exception text is shown under the reading-file title.
                    MessageBox.Show(e.Error.Message, AppStrings.appImportManualMeasurementErrReadingFile);

                    if (!checkBoxDelimiterComma.Checked && !checkBoxDelimiterSemiColon.Checked &&
                        !checkBoxDelimeterTab.Checked && !checkBoxDelimiterOther.Checked)
                    {
                        // Setting Checked raises CheckBoxDelimiterComma_CheckedChanged, which
                        // starts a new parse. The worker is no longer busy inside this handler, so
                        // that start succeeds.
                        checkBoxDelimiterComma.Checked = true;
                    }
                }
                else if (e.Result.ToString().Contains("ErrorDelimiter"))
                {
                    MessageBox.Show(AppStrings.appImportManualMeasurementErrDelimiter, ResourceManagerWrapper.MessageBoxTitle);
                    // Re-enables the controls so a delimiter can be ticked. The finally block
                    // enables them again through SetAppState.
                    EnableSourceTargetFieldsAndButtons(true);
                }
                else if (e.Cancelled)
                {
                    toolStripStatusLabel1.Text = AppStrings.appImportManualMeasurementCancel;
                    // Allowed because IsBusy is already false for this worker inside its
                    // completion handler.
                    Close();
                }
                else
                {

                    // The controller's mapping error count is reset because the new preview
                    // invalidates any earlier mapping.
                    m_importLocationSettings.NumErrorsAfterMapping = 0;
                    // Only the reference changes here. The grid still shows the old table until it
                    // is rebound below, and a row filter from checkBoxDisplayErrors1 stays on the
                    // old table's DefaultView, so the new table starts unfiltered.
                    m_dataTableImportData = (DataTable)e.Result;

                    // Column 0 must hold a non-null string in every row, or the cast throws. The
                    // parser's "Error" becomes the localized few-columns text and "OK" becomes
                    // empty, so only problem rows keep a message.
                    for (var i = 0; i < m_dataTableImportData.Rows.Count; i++)
                    {
                        if ((string)m_dataTableImportData.Rows[i][0] == "Error")
                        {
                            m_dataTableImportData.Rows[i][0] = AppStrings.msgGeneralFewColumns;
                        }
                        else if ((string)m_dataTableImportData.Rows[i][0] == "OK")
                        {
                            m_dataTableImportData.Rows[i][0] = "";
                        }

                    }
                    // Rebinding regenerates the grid's columns from the new table, so the
                    // visibility, header and width settings that follow must come after it.
                    dataGridViewPreviewData.DataSource = m_dataTableImportData;
                    // The parsed table must contain "message", "status" and a column named by the
                    // localized AppStrings.appDoNotImport text. A missing one throws, and the
                    // catch below only logs it.
                    dataGridViewPreviewData.Columns["message"].Visible = true;
                    dataGridViewPreviewData.Columns["message"].HeaderText = AppStrings.msgGeneralStatusMessage;
                    dataGridViewPreviewData.Columns[AppStrings.appDoNotImport].Visible = false;

                    // Example: a grid 803 wide gives iwidth 800, a status column of 64 and a
                    // message column of 120.
                    var iwidth = dataGridViewPreviewData.Width - 3; //Account for some space
                    dataGridViewPreviewData.Columns["status"].Width = (int)(iwidth * 0.08);
                    dataGridViewPreviewData.Columns["message"].Width = (int)(iwidth * 0.15);

                    // The converted grid sits in panelStep2, so it stays hidden on screen until
                    // UpdateForm shows that panel in step 2.
                    dataGridConvertedPreView.Visible = true;
                    dataGridViewPreviewData.ScrollBars = ScrollBars.Both;
                    // Items and m_columnMap are rebuilt from the new table after every reparse, so
                    // earlier column choices are replaced by the defaults.
                    PopulateComboboxesForDataMapping();
                }
            }
            catch (Exception ex)
            {
                nLogger.Error(ex);
            }
            finally
            {
                SetAppState(AppStates.Idle);
            }
        }

        private void BgWorkerReadAndParseFileSetup()
        {
            // Load calls this once. Every later reparse restarts this same instance, and a restart
            // while it is busy makes ProcessReadAndParseData retry.
            this._workerReadAndParseFile = new BackgroundWorker();
            _workerReadAndParseFile.DoWork += new DoWorkEventHandler(this.BgWorkerReadAndParseFile_DoWork);
            _workerReadAndParseFile.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.BgWorkerReadAndParseFile_RunWorkerCompleted);
            // Needed for ReportProgress; without it, a call to ReportProgress throws
            // InvalidOperationException.
            _workerReadAndParseFile.WorkerReportsProgress = true;
            _workerReadAndParseFile.WorkerSupportsCancellation = true;
            _workerReadAndParseFile.ProgressChanged += new ProgressChangedEventHandler(this.BgWorkerReadAndParseFile_ProgressChanged);
        }

        private void BgWorkerMapData_DoWork(object sender, DoWorkEventArgs e)
        {
            // Same culture setup as the parse worker, for any resource strings built during
            // mapping.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(LanguageController.GetInstance().GetCurrentLanguage().Extension);
            var worker = sender as BackgroundWorker;
            // Reads m_dataTableImportData and m_columnMap. GetDataMapping or
            // PopulateComboboxesForDataMapping must have filled the map before the start.
            e.Result = m_importLocationSettings.MapImportDataToLocationSettings(worker, m_dataTableImportData, m_columnMap, checkBoxAddLocationIfNotExists.Checked);

            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        private void BgWorkerMapData_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            toolStripProgressBar1.Value = Math.Min(e.ProgressPercentage, toolStripProgressBar1.Maximum);
        }

        private void BgWorkerMapData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Any parse error?
                if (e.Error != null)
                {
                    // On error the converted grid keeps showing the previous table.
                    MessageBox.Show(e.Error.Message, ResourceManagerWrapper.MessageBoxTitle + " " + AppStrings.appImportManualMeasurementErrParsing);
                }
                else if (e.Cancelled)
                {
                    toolStripStatusLabel1.Text = AppStrings.appImportManualMeasurementCancel;
                    Close();
                }
                else
                {
                    // The new table's DefaultView starts with no RowFilter.
                    m_dataTableFromCsv = (DataTable)e.Result;
                    dataGridConvertedPreView.DataSource = m_dataTableFromCsv;

                    // Fix width of columns
                    var iwidth = dataGridConvertedPreView.Width - 18; //Account for some unknown space
                    var iMessage = (int)(iwidth * 0.15); // 15 % of available spaces for message row
                    var iStatus = (int)(iwidth * 0.05); // 5% of available spaces for status column
                    // Example: a grid 918 wide gives iwidth 900, iMessage 135, iStatus 45, and
                    // each of the nine fields gets (900 - 135 - 45) / 9 = 80.
                    var width = (iwidth - iMessage - iStatus) / m_numberOfImportItems;
              
                    dataGridConvertedPreView.Columns["message"].Visible = true;
                    // status2 is the designer column bound to the table's status column.
                    dataGridConvertedPreView.Columns["status2"].Visible = true;
                    dataGridConvertedPreView.Columns["status2"].Width = iStatus;

                    dataGridConvertedPreView.Columns[DestinationMap.location.ToString()].Width = width;
                    dataGridConvertedPreView.Columns[DestinationMap.field_sequence_number.ToString()].Width = width;
                    dataGridConvertedPreView.Columns[DestinationMap.cablelength.ToString()].Width = width;
                    dataGridConvertedPreView.Columns[DestinationMap.topofcasing.ToString()].Width = width;
                    dataGridConvertedPreView.Columns[DestinationMap.field_action_diver.ToString()].Width = width;
                    dataGridConvertedPreView.Columns[DestinationMap.field_sample_rate.ToString()].Width = width;
                    dataGridConvertedPreView.Columns[DestinationMap.field_instructions.ToString()].Width = width;
                    dataGridConvertedPreView.Columns[DestinationMap.maxdifferencemanualmeasurementdiver.ToString()].Width = width;
                    dataGridConvertedPreView.Columns[DestinationMap.field_max_project_time_and_diver_time_difference.ToString()].Width = width;
                    dataGridConvertedPreView.Columns["message"].Width = iMessage;

                    // The index counts from the grid's first column, status2. With the designer
                    // order it starts at index 9, maxdifferencemanualmeasurementdiver, so columns
                    // 9 and 10 and any later ones get 10 percent, 90 for an iwidth of 900.
                    for (var idx = m_numberOfImportItems; idx < dataGridConvertedPreView.ColumnCount; idx++)
                    {
                        dataGridConvertedPreView.Columns[idx].Width = (int)(iwidth * 0.10);
                    }

                    dataGridConvertedPreView.ScrollBars = ScrollBars.Both;
                    // Copied from the controller for ButtonFinish_Click and UpdateForm, which read
                    // these fields.
                    m_numErrorsAfterMapping = m_importLocationSettings.NumErrorsAfterMapping;
                    m_numWarningsAfterMapping = m_importLocationSettings.NumWarningsAfterMapping;
                }
            }
            catch (Exception ex)
            {
                nLogger.Error(ex);
            }
            finally
            {
                // SetAppState(Idle) enables every source control, so the three lines after it
                // repeat what ProcessMappingData disabled.
                SetAppState(AppStates.Idle);
                comboBoxMonitoringPoint.Enabled = true;
                comboBoxCableLengthSource.Enabled = true;
                checkBoxDisplayErrors2.Enabled = true;
            }
        }

        /// <summary>
        /// Creates a new worker on each call. ButtonNext_Click calls it, and ReMapData reuses
        /// whichever instance was created last.
        /// </summary>
        private void BgWorkerMapDataSetup()
        {
            this._workerMapData = new BackgroundWorker();
            _workerMapData.DoWork += new DoWorkEventHandler(this.BgWorkerMapData_DoWork);
            _workerMapData.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.BgWorkerMapData_RunWorkerCompleted);
            _workerMapData.WorkerReportsProgress = true;
            _workerMapData.WorkerSupportsCancellation = true;
            _workerMapData.ProgressChanged += new ProgressChangedEventHandler(this.BgWorkerMapData_ProgressChanged);
        }

        /// <summary>
        /// Cancellation is off, so CancelAsync would throw and CancellationPending in
        /// BgWorkerSaveData_DoWork stays false.
        /// </summary>
        private void BgWorkerSaveData()
        {
            this._workerSaveData = new BackgroundWorker();
            _workerSaveData.DoWork += new DoWorkEventHandler(this.BgWorkerSaveData_DoWork);
            _workerSaveData.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.BgWorkerSaveData_RunWorkerCompleted);
            _workerSaveData.WorkerReportsProgress = true;
            _workerSaveData.WorkerSupportsCancellation = false;
            _workerSaveData.ProgressChanged += new ProgressChangedEventHandler(this.BgWorkerSaveData_ProgressChanged);
        }

        private void BgWorkerSaveData_DoWork(object sender, DoWorkEventArgs e)
        {
            var worker = sender as BackgroundWorker;
            // Saves the converted table, passing the unit codes from Finish and the column map.
            // The StringBuilder log the controller returns becomes the worker result.
            e.Result = m_importLocationSettings.SaveLocationSettings(worker, m_dataTableFromCsv, m_unitList, this.checkBoxAddLocationIfNotExists.Checked, m_columnMap);

            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        private void BgWorkerSaveData_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            toolStripProgressBar1.Value = Math.Min(e.ProgressPercentage, toolStripProgressBar1.Maximum);
        }

        /// <summary>
        /// The save result is a StringBuilder log shown modally. The import dialog closes only
        /// after the log window is dismissed. A failed save shows its error and leaves the dialog
        /// open and idle.
        /// </summary>
        private void BgWorkerSaveData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, ResourceManagerWrapper.MessageBoxTitle);
                SetAppState(AppStates.Idle);
                return;
            }
            // The cast requires the save result to be a StringBuilder.
            var stringBuilder = (StringBuilder)e.Result;
            // Owner keeps the log window above this dialog. ShowDialog blocks here until the log
            // is closed.
            var f = new FormShowLog(AppStrings.appImportLocationDataLogTitle, stringBuilder) { Owner = this };
            f.ShowDialog();
            // This path goes straight to Close without passing through Idle.
            Close();
        }

        /// <summary>
        /// Only the cable-length unit combo is checked. SelectedValue must be set, because unboxing
        /// null to int throws.
        /// </summary>
        private bool FormOk
        {
            get
            {
                // Messages collect in data. An empty string at the end means every check passed.
                var data = string.Empty;
                // Unboxing to int needs the bound value column to hold Int32 values. Unit ID -1 or
                // lower counts as nothing selected.
                if ((int)comboBoxCableLengthUnitSource.SelectedValue < 0)
                {
                    data += AppStrings.msgPressureUnitTypeNotSelected + "\n";
                }

                if (data == string.Empty)
                {
                    return true;
                }

                MessageBox.Show(data, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
        }

        /// <summary>
        /// base.OnFormClosing runs first so FormClosing subscribers still see the event. Closing is
        /// refused while any worker is busy, except during Windows shutdown. IsBusy is already
        /// false inside RunWorkerCompleted, so the Close calls in the completion handlers get
        /// through.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.CloseReason == CloseReason.WindowsShutDown)
            {
                return;
            }

            // For a worker not yet created, ?. gives null, and null == true is false, so closing
            // is not blocked by it.
            if (_workerReadAndParseFile?.IsBusy == true)
            {
                e.Cancel = true;
                return;
            }

            if (_workerMapData?.IsBusy == true)
            {
                e.Cancel = true;
                return;
            }
            if (_workerSaveData?.IsBusy == true)
            {
                e.Cancel = true;
                return;
            }
        }

        private void ButtonBack_Click(object sender, EventArgs e)
        {
            // Back is enabled only on step 2, so this returns to step 1 and m_Step never drops
            // below 1.
            m_Step -= 1;
            // The parsed table and the column map are kept, so Next maps them again with a fresh
            // worker.
            UpdateForm();
        }

        private void ButtonFinish_Click(object sender, EventArgs e)
        {
            if (!FormOk)
            {
                return;
            }
            // Stays Yes when the mapping found no errors, so saving starts without a question.
            var dr = DialogResult.Yes;
            // Only mapping errors ask for confirmation, and No is the default button. Warnings
            // alone go straight to saving.
            if (m_numErrorsAfterMapping > 0)
            {
                // Confirmation is asked only when mapping errors exist. Answering No leaves the
                // dialog on step 2.
                dr = MessageBox.Show(AppStrings.appImportManualMeasurementContinue, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            }

            if (dr == DialogResult.Yes)
            {
                Cursor.Current = Cursors.WaitCursor;
                // Back and Finish are disabled before the unit lookups so the save cannot be
                // started twice.
                buttonBack.Enabled = false;
                buttonFinish.Enabled = false;
                toolStripProgressBar1.Visible = true;

                // Unit codes go into the same slots as their columns in m_columnMap: 2 cable
                // length, 3 top of casing, 5 sample interval, 7 manual-versus-diver difference, 8
                // project-versus-diver time. The other slots are never set here.
                var unitTable = applicationUnitController.LengthUnits.AllUnits;
                // Each unit combo's text must match one gui_name exactly. The third column of the
                // first matching row is stored. With no match, indexing [0] throws before the try
                // block below.
                m_unitList[2] = unitTable.Select("gui_name = '" + comboBoxCableLengthUnitSource.Text + "'")[0].ItemArray[2].ToString();
                m_unitList[3] = unitTable.Select("gui_name = '" + comboBoxTopOfCasingUnitSource.Text + "'")[0].ItemArray[2].ToString();
                m_unitList[7] = unitTable.Select("gui_name = '" + comboBoxDifferenceManualDiverUnitSource.Text + "'")[0].ItemArray[2].ToString();
                // The time unit is the LoggerSampleRateUnit member at the combo's SelectedIndex,
                // so the designer item order must follow the enum's declaration order.
                m_unitList[8] = ((LoggerSampleRateUnit)comboBoxDifferenceProjectAndDiverTimeUnitSource.SelectedIndex).ToString();
                m_unitList[5] = ((LoggerSampleRateUnit)comboBoxSampleIntervalUnitSource.SelectedIndex).ToString();

                try
                {
                    // Start import?
                    if (m_dataTableFromCsv.Rows.Count > 0)
                    {
                        // A fresh worker is built for each save, so each one carries exactly one
                        // set of handlers.
                        BgWorkerSaveData();
                        // Controls are disabled before the worker starts, so no edit can change
                        // the tables or unit list during the save.
                        SetAppState(AppStates.SaveData);
                        _workerSaveData.RunWorkerAsync();
                    }
                }
                catch (Exception ex)
                {
                    nLogger.Error(ex);
                    SetAppState(AppStates.Idle);
                }
            }
        }

        /// <summary>
        /// m_Step is raised before mapping starts. SetAppState(Idle) in the completion handler
        /// calls UpdateForm, which then already shows step 2.
        /// </summary>
        private void ButtonNext_Click(object sender, EventArgs e)
        {
            m_Step += 1;
            // A new map worker on every Next click. Later remaps in step 2 reuse this instance.
            BgWorkerMapDataSetup();
            // ProcessMappingData sets the same state again, so controls are already disabled
            // before the worker starts.
            SetAppState(AppStates.MappingData);
            ProcessMappingData();
            // Shows step 2 at once with the previous counts. The completion handler's Idle state
            // calls UpdateForm again with the new error and warning counts.
            UpdateForm();
        }

        private void CheckBoxAddLocationIfNotExists_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_disableEvents)
            {
                // The map and save workers both read this checkbox, so a change remaps to refresh
                // the converted preview.
                ReMapData();
            }
        }

        private void CheckBoxAddMonitoringPoint_CheckedChanged(object sender, EventArgs e)
        {
            GetDataMapping();
            ProcessMappingData();
            dataGridConvertedPreView.DataSource = m_dataTableFromCsv;
        }

        private void CheckBoxDisplayErrors1_CheckedChanged(object sender, EventArgs e)
        {
            // Applies to the table bound now. A later reparse binds a new table that starts
            // without this filter.
            SetRowFilterError1();
        }

        private void CheckBoxDisplayErrors2_CheckedChanged(object sender, EventArgs e)
        {
            // Filters whichever converted table m_dataTableFromCsv holds at this moment.
            SetRowFilterError2();
        }

        private void CheckBoxFirstRowContainsHeader_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_disableEvents)
            {
                // ProcessReadAndParseData calls GetImportSettings, which copies this and every
                // other parse option again before the start.
                m_includesHeader = checkBoxFirstRowContainsHeader.Checked;
                ProcessReadAndParseData();
            }
        }

        private void ComboBoxAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_disableEvents)
            {
                // Like the other source combos in step 2, a new choice rewrites the whole column
                // map and starts a full remap.
                ReMapData();
            }
        }

        private void ComboBoxCableLengthSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_disableEvents)
            {
                // GetLengthUnit adjusts the paired unit combo before the remap starts. The unit
                // combos have no change handlers of their own, so this starts no extra remap.
                GetLengthUnit(comboBoxCableLengthUnitSource);
                ReMapData();
            }
        }

        private void ComboBoxDifferenceManualAndDiver_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_disableEvents)
            {
                // Same unit adjustment as for cable length, applied to the manual-versus-diver
                // unit combo.
                GetLengthUnit(comboBoxDifferenceManualDiverUnitSource);
                ReMapData();
            }
        }

        private void ComboBoxDifferenceProjectAndDiverTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_disableEvents)
            {
                // The project-versus-diver time unit is not touched here, because that combo is a
                // fixed list read only at Finish.
                ReMapData();
            }
        }

        private void ComboBoxFieldInstructions_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_disableEvents)
            {
                // Field instructions carry no unit, so only the remap runs.
                ReMapData();
            }
        }

     
        /// <summary>
        /// Unchecking raises CheckBoxDisplayErrors2_CheckedChanged, which clears the filter on the
        /// table bound at that moment.
        /// </summary>
        private void ComboBoxMonitoringPoint_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_disableEvents)
            {
                // The remap starts first, and unchecking then clears the filter on the old
                // converted table.
                ReMapData();
                // Clear display errors?
                checkBoxDisplayErrors2.Checked = false;
            }
        }

        private void ComboBoxSampleInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_disableEvents)
            {
                // The sample interval unit comes from its own combo at Finish, so only the column
                // choice is remapped here.
                ReMapData();
            }
        }

        private void ComboBoxSequenceNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_disableEvents)
            {
                // Every source combo change remaps all nine targets, not only the changed one.
                ReMapData();
            }
        }

        private void ComboBoxTopOfCasingSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_disableEvents)
            {
                // Same unit adjustment, for the top-of-casing unit combo.
                GetLengthUnit(comboBoxTopOfCasingUnitSource);
                ReMapData();
            }
        }

        /// <summary>
        /// Enable all source and destination fields
        /// </summary>
        /// <param name="enabled">Enabled</param>
        private void EnableSourceTargetFieldsAndButtons(bool enabled)
        {
            // Cancel is included, so during busy states the dialog can only be closed from the
            // window frame, and OnFormClosing refuses that while a worker runs.
            buttonBack.Enabled = enabled;
            buttonNext.Enabled = enabled;
            buttonFinish.Enabled = enabled;
            buttonCancel.Enabled = enabled;
            // The warning image is hidden whether controls are being enabled or disabled.
            toolStripStatusWarningImage.Visible = false;

            comboBoxSequenceNumber.Enabled = enabled;
            comboBoxCableLengthUnitSource.Enabled = enabled;
            comboBoxMonitoringPoint.Enabled = enabled;
            comboBoxCableLengthSource.Enabled = enabled;
            comboBoxTopOfCasingSource.Enabled = enabled;
            comboBoxTopOfCasingUnitSource.Enabled = enabled;
            comboBoxAction.Enabled = enabled;
            comboBoxDifferenceManualAndDiver.Enabled = enabled;
            comboBoxDifferenceManualDiverUnitSource.Enabled = enabled;
            comboBoxDifferenceProjectAndDiverTime.Enabled = enabled;
            comboBoxDifferenceProjectAndDiverTimeUnitSource.Enabled = enabled;
            comboBoxFieldInstructions.Enabled = enabled;
            comboBoxSampleInterval.Enabled = enabled;
            comboBoxSampleIntervalUnitSource.Enabled = enabled;
            checkBoxDelimeterTab.Enabled = enabled;
            checkBoxDelimiterComma.Enabled = enabled;
            checkBoxDelimiterSemiColon.Enabled = enabled;
            checkBoxDelimiterOther.Enabled = enabled;
            textBoxDelimiterOther.Enabled = enabled;
            checkBoxAddLocationIfNotExists.Enabled = enabled;
            checkBoxDisplayErrors2.Enabled = enabled;
            checkBoxFirstRowContainsHeader.Enabled = enabled;
            checkBoxFieldsEnclosedInQuotes.Enabled = enabled;
            // Each control that starts a reparse or remap is in this list, so disabling blocks new
            // starts while a worker is busy.
            numericStartImportAtRow.Enabled = enabled;

        }

        private void FormImportLocationSettings_Load(object sender, EventArgs e)
        {
            // Each unit combo gets its own copy of the table. Controls bound to one shared
            // DataTable share a CurrencyManager in the form's BindingContext and would move their
            // selections together. The copies also keep combo changes out of the controller's
            // table.
            var unitTable = applicationUnitController.LengthUnits.AllUnits.Copy();
            var unitTable2 = unitTable.Copy();
            var unitTable3 = unitTable.Copy();

            comboBoxCableLengthUnitSource.DataSource = unitTable;
            // The display and value member names come from DiverPressureUnits, so the length-unit
            // table must carry columns with those same names.
            comboBoxCableLengthUnitSource.DisplayMember = applicationUnitController.DiverPressureUnits.DisplayMemberInDataTable;
            comboBoxCableLengthUnitSource.ValueMember = applicationUnitController.DiverPressureUnits.ValueMemberInDataTable;
            // Each unit combo starts on the application's current length unit, selected by its
            // unit ID.
            comboBoxCableLengthUnitSource.SelectedValue = applicationUnitController.CurrentApplicationUnits.LengthUnit.UnitID;


            comboBoxTopOfCasingUnitSource.DataSource = unitTable2;
            comboBoxTopOfCasingUnitSource.DisplayMember = applicationUnitController.DiverPressureUnits.DisplayMemberInDataTable;
            comboBoxTopOfCasingUnitSource.ValueMember = applicationUnitController.DiverPressureUnits.ValueMemberInDataTable;
            comboBoxTopOfCasingUnitSource.SelectedValue = applicationUnitController.CurrentApplicationUnits.LengthUnit.UnitID;

            comboBoxDifferenceManualDiverUnitSource.DataSource = unitTable3;
            comboBoxDifferenceManualDiverUnitSource.DisplayMember = applicationUnitController.DiverPressureUnits.DisplayMemberInDataTable;
            comboBoxDifferenceManualDiverUnitSource.ValueMember = applicationUnitController.DiverPressureUnits.ValueMemberInDataTable;
            comboBoxDifferenceManualDiverUnitSource.SelectedValue = applicationUnitController.CurrentApplicationUnits.LengthUnit.UnitID;
            // Events stay suppressed while the culture's list separator picks the default
            // delimiter. The parse worker does not exist until after GetImportSettings below. Any
            // other separator leaves every delimiter box unchecked, and the first parse then ends
            // in the "ErrorDelimiter" path.
            m_disableEvents = true;
            switch (CultureInfo.CurrentCulture.TextInfo.ListSeparator)
            {
                case ",":
                    checkBoxDelimiterComma.Checked = true;
                    break;
                case ";":
                    checkBoxDelimiterSemiColon.Checked = true;
                    break;
            }

            m_disableEvents = false;
            InitDataGridViewImportData();
            // Adds the destination columns to m_dataTableFromCsv. This must happen only once,
            // because Columns.Add throws on a duplicate name.
            InitDataGridViewLocationSettingsData();
            // Step 1 has nothing to go back to.
            buttonBack.Enabled = false;

            // Check that file exist
            if (File.Exists(m_csvFilename))
            {
                Cursor.Current = Cursors.WaitCursor;
                // Called before the worker starts so the step-1 title and panel are in place while
                // parsing runs.
                UpdateForm();

                // Delimiters and options are read on the UI thread before the worker starts. The
                // worker then uses only the m_ fields set here.
                GetImportSettings();
                try
                {
                    BgWorkerReadAndParseFileSetup();
                    SetAppState(AppStates.ReadAndParseData);
                    _workerReadAndParseFile.RunWorkerAsync();
                }
                catch
                {
                    SetAppState(AppStates.Idle);
                    // The state goes back to Idle before rethrowing, so the form is not left
                    // disabled.
                    throw;
                }
            }
            else
            {
                // A missing file closes the dialog without any message.
                Close();
            }
        }

        /// <summary>
        /// All nine combos must have a selected item, or ToString throws.
        /// PopulateComboboxesForDataMapping sets one for each.
        /// </summary>
        private void GetDataMapping()
        {
            // Each slot takes the selected column name, in the same index order as the destination
            // columns.
            m_columnMap[0] = comboBoxMonitoringPoint.SelectedItem.ToString();
            m_columnMap[1] = comboBoxSequenceNumber.SelectedItem.ToString();
            m_columnMap[2] = comboBoxCableLengthSource.SelectedItem.ToString();
            m_columnMap[3] = comboBoxTopOfCasingSource.SelectedItem.ToString();
            m_columnMap[4] = comboBoxAction.SelectedItem.ToString();
            m_columnMap[5] = comboBoxSampleInterval.SelectedItem.ToString();
            m_columnMap[6] = comboBoxFieldInstructions.SelectedItem.ToString();
            m_columnMap[7] = comboBoxDifferenceManualAndDiver.SelectedItem.ToString();
            m_columnMap[8] = comboBoxDifferenceProjectAndDiverTime.SelectedItem.ToString();
        }

        /// <summary>
        /// Delimiters are collected in the order tab, comma, semicolon, other. The "other" text is
        /// used only when the box is checked and the text is not empty.
        /// </summary>
        private void GetImportSettings()
        {
            var delimiters = new List<string>();

            // When several boxes are checked, all of them are passed. Example: tab and semicolon
            // give { "\t", ";" }.
            if (checkBoxDelimeterTab.Checked) { delimiters.Add("\t"); }

            if (checkBoxDelimiterComma.Checked) { delimiters.Add(","); }

            if (checkBoxDelimiterSemiColon.Checked) { delimiters.Add(";"); }

            if (checkBoxDelimiterOther.Checked && textBoxDelimiterOther.Text != string.Empty)
            {
                delimiters.Add(textBoxDelimiterOther.Text);
            }

            m_delimiters = delimiters.ToArray();
            m_includesHeader = checkBoxFirstRowContainsHeader.Checked;
            m_dataEnclosedInQuotes = checkBoxFieldsEnclosedInQuotes.Checked;
            // The NumericUpDown minimum of 1 keeps this at 1 or above.
            m_startImportAtRow = (int)numericStartImportAtRow.Value;
        }
        /// <summary>
        /// Update unit after column map selected
        /// </summary>
        /// <param name="cbox"></param>
        private void GetLengthUnit(ComboBox cbox)
        {
            // Only acts when the selected item's text does not start with "<". The combo is first
            // reset to the application's current length unit, then to the longest unit name found
            // inside the selected text.
            if (cbox.Text.Substring(0, 1) != "<")
            {
                // On a DropDownList combo, setting Text selects the item with that display text.
                cbox.Text = applicationUnitController.CurrentApplicationUnits.LengthUnit.GuiName.ToString();
                var gnames = new List<string>();
                foreach (DataRowView row in cbox.Items)
                {
                    // The fifth column of each bound unit row supplies the names compared below.
                    gnames.Add(row[4].ToString());
                }
                // Longest names are tried first, so a name that contains a shorter one wins.
                // Example: with "m" and "cm" listed, the text "cm" picks "cm", not "m".
                var orderedGnames = gnames.OrderByDescending(s => s.Length);
                foreach (var name in orderedGnames)
                {
                    if (cbox.Text.Contains(name))
                    {
                        cbox.Text = name;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// A typed value also raises ValueChanged once it commits, so one edit can request two
        /// parses. The second request goes through the busy-worker retry in
        /// ProcessReadAndParseData.
        /// </summary>
        private void NumericStartImportAtRow_KeyUp(object sender, KeyEventArgs e)
        {
            ProcessReadAndParseData();
        }

        private void PopulateComboboxesForDataMapping()
        {
            // Set before the Clear calls as well, since clearing and reselecting can raise
            // SelectedIndexChanged on every combo.
            m_disableEvents = true;
            var nCols = m_dataTableImportData.Columns.Count - 3;
            comboBoxMonitoringPoint.Items.Clear();
            comboBoxSequenceNumber.Items.Clear();
            comboBoxCableLengthSource.Items.Clear();
            comboBoxTopOfCasingSource.Items.Clear();
            comboBoxAction.Items.Clear();
            comboBoxSampleInterval.Items.Clear();
            comboBoxFieldInstructions.Items.Clear();
            comboBoxDifferenceManualAndDiver.Items.Clear();
            comboBoxDifferenceProjectAndDiverTime.Items.Clear();

            // Table columns 0 and 1 are never offered as sources. Column 0 holds the row message
            // rewritten by the parse completion handler.
            for (var i = 2; i < m_dataTableImportData.Columns.Count; i++)
            {
                var item = m_dataTableImportData.Columns[i].ColumnName.ToString();
                comboBoxMonitoringPoint.Items.Add(item);
                comboBoxSequenceNumber.Items.Add(item);
                comboBoxCableLengthSource.Items.Add(item);
                comboBoxTopOfCasingSource.Items.Add(item);
                comboBoxAction.Items.Add(item);
                comboBoxSampleInterval.Items.Add(item);
                comboBoxFieldInstructions.Items.Add(item);
                comboBoxDifferenceManualAndDiver.Items.Add(item);
                comboBoxDifferenceProjectAndDiverTime.Items.Add(item);
            }

            for (var i = 0; i < m_numberOfImportItems; i++)
            {
                // Each of the nine targets starts on the data column at its own position, clamped
                // to the last one. Columns 0 and 1 are skipped, so nCols is the index of the last
                // combo item. Example: 7 table columns give nCols 4, so targets 4 to 8 all start
                // on table column 6. With fewer than three columns nCols goes negative and the
                // mapping and combos no longer line up.
                m_columnMap[i] = m_dataTableImportData.Columns[2 + Math.Min(i, nCols)].ColumnName.ToString();
            }

            // These run while m_disableEvents is true, so the SelectedIndexChanged handlers do not
            // start a remap for each combo. Math.Min keeps every index inside the item list.
            comboBoxMonitoringPoint.SelectedIndex = 0;
            comboBoxSequenceNumber.SelectedIndex = Math.Min(1, nCols);
            comboBoxCableLengthSource.SelectedIndex = Math.Min(2, nCols);
            comboBoxTopOfCasingSource.SelectedIndex = Math.Min(3, nCols);
            comboBoxAction.SelectedIndex = Math.Min(4, nCols);
            comboBoxSampleInterval.SelectedIndex = Math.Min(5, nCols);
            comboBoxFieldInstructions.SelectedIndex = Math.Min(6, nCols);
            comboBoxDifferenceManualAndDiver.SelectedIndex = Math.Min(7, nCols);
            comboBoxDifferenceProjectAndDiverTime.SelectedIndex = Math.Min(8, nCols);
            m_disableEvents = false;

            // Find and set length units
            GetLengthUnit(comboBoxCableLengthUnitSource);
            GetLengthUnit(comboBoxTopOfCasingUnitSource);
            GetLengthUnit(comboBoxDifferenceManualDiverUnitSource);
            // Index 0 is the first designer item. The sample interval combo has three items, and
            // the project-versus-diver time combo has one, so its selection always casts to the
            // first LoggerSampleRateUnit member.
            comboBoxSampleIntervalUnitSource.SelectedIndex = 0;
            comboBoxDifferenceProjectAndDiverTimeUnitSource.SelectedIndex = 0;
        }

        private void ProcessMappingData()
        {
            try
            {
                comboBoxMonitoringPoint.Enabled = false;
                comboBoxCableLengthSource.Enabled = false;
                checkBoxDisplayErrors2.Enabled = false;
                // Repeats the state for calls from ReMapData, which do not set it themselves.
                SetAppState(AppStates.MappingData);
                // Uses the instance from the last BgWorkerMapDataSetup call. If that worker is
                // still busy, RunWorkerAsync throws InvalidOperationException, and the catch below
                // returns to Idle and rethrows.
                _workerMapData.RunWorkerAsync();
            }
            catch (Exception)
            {
                SetAppState(AppStates.Idle);
                throw;
            }
        }

        /// <summary>
        /// RunWorkerAsync throws InvalidOperationException while the parse worker is still busy.
        /// Each failed attempt sleeps 200 ms on the UI thread and calls this method again. The
        /// sixth failure rethrows, and trycount returns to 0 only after a successful start.
        /// </summary>
        private void ProcessReadAndParseData()
        {
            try
            {
                trycount++;
                SetAppState(AppStates.ReadAndParseData);
                // Options are read again on every attempt, including retries.
                GetImportSettings();
                _workerReadAndParseFile.RunWorkerAsync();
                // Reached only when RunWorkerAsync did not throw.
                trycount = 0;
            }catch(InvalidOperationException e)
            {
                if (trycount > 5)
                {
                    throw e;
                }
                Thread.Sleep(200);
                ProcessReadAndParseData();
            }
            catch
            {
                // Any other failure returns the form to Idle before rethrowing, with no retry.
                SetAppState(AppStates.Idle);
                throw;
            }
        }

        /// <summary>
        /// _workerMapData is created by ButtonNext_Click. The step-2 controls that call this only
        /// become visible after that click.
        /// </summary>
        private void ReMapData()
        {
            // Reads all nine source combos into m_columnMap before the worker starts, so the
            // worker sees a complete map.
            GetDataMapping();
            ProcessMappingData();
            // The map worker is still running at this point, so this binds the previous result
            // table. BgWorkerMapData_RunWorkerCompleted binds the new one.
            dataGridConvertedPreView.DataSource = m_dataTableFromCsv;
        }

        private void SetAppState(AppStates newState)
        {
            switch (newState)
            {
                // EnableSourceTargetFieldsAndButtons enables all four buttons, then UpdateForm
                // switches them back to what the current step allows. That order has to stay.
                case AppStates.Idle:
                    EnableSourceTargetFieldsAndButtons(true);
                    statusStrip1.Visible = true;
                    toolStripProgressBar1.Visible = false;
                    toolStripStatusLabel1.Visible = false;
                    Cursor.Current = Cursors.Default;
                    UpdateForm();
                    break;

                case AppStates.ReadAndParseData:
                    EnableSourceTargetFieldsAndButtons(false);
                    statusStrip1.Visible = true;
                    // While parsing, only the status text shows. The progress bar stays hidden,
                    // though the parse progress handler still sets its value.
                    toolStripProgressBar1.Visible = false;
                    toolStripStatusLabel1.Visible = true;
                    toolStripStatusLabel1.Text = AppStrings.appImportManualMeasurementParsing;
                    toolStripProgressBar1.Value = 0;

                    Cursor.Current = Cursors.WaitCursor;
                    break;

                case AppStates.MappingData:
                    EnableSourceTargetFieldsAndButtons(false);
                    // statusStrip1 is not touched here, so it keeps the visibility the previous
                    // state gave it.
                    toolStripProgressBar1.Visible = false;
                    toolStripStatusLabel1.Visible = true;
                    toolStripStatusLabel1.Text = AppStrings.appImportManualMeasurementMapping;
                    toolStripProgressBar1.Value = 0;
                    Cursor.Current = Cursors.WaitCursor;
                    break;

                case AppStates.SaveData:
                    EnableSourceTargetFieldsAndButtons(false);
                    // Saving is the only state that shows the progress bar.
                    toolStripProgressBar1.Visible = true;
                    toolStripStatusLabel1.Visible = true;
                    toolStripStatusLabel1.Text = AppStrings.appMsgImportingData;
                    toolStripProgressBar1.Value = 0;
                    Cursor.Current = Cursors.WaitCursor;
                    break;
            }

            // Pumps pending messages so the changed enabling and status text repaint before the
            // caller continues. Queued user input can also run its handlers re-entrantly here.
            Application.DoEvents();
        }

        /// <summary>
        /// A DataGridView bound to a DataTable shows its DefaultView, so this filter limits the
        /// preview grid to rows whose message is not empty.
        /// </summary>
        private void SetRowFilterError1()
        {
            // The filter assumes the table has a string column named message, which the parser's
            // table must provide.
            if (checkBoxDisplayErrors1.Checked)
                m_dataTableImportData.DefaultView.RowFilter = "message <> ''";
            else
                m_dataTableImportData.DefaultView.RowFilter = string.Empty;
        }

        private void SetRowFilterError2()
        {
            // Same filter on the converted table, which both InitDataGridViewLocationSettingsData
            // and the mapper give a message column.
            if (checkBoxDisplayErrors2.Checked)
                m_dataTableFromCsv.DefaultView.RowFilter = "message <> ''";
            else
                m_dataTableFromCsv.DefaultView.RowFilter = string.Empty;
        }

        /// <summary>
        /// Update form
        /// </summary>
        private void UpdateForm()
        {
            Text = string.Format(m_FormTitle, m_Step);
            // Only steps 1 and 2 exist. With the Back and Next rules, m_Step stays between them.
            switch (m_Step)
            {
                case 1:
                    panelStep1.Visible = true;
                    panelStep2.Visible = false;
                    buttonBack.Enabled = false;
                    buttonNext.Enabled = true;
                    buttonFinish.Enabled = false;

                    // Step 1 shows the parser's error count. Step 2 shows mapping errors plus
                    // warnings.
                    checkBoxDisplayErrors1.Text = string.Format(AppStrings.appDisplayErrors, m_importLocationSettings.NumErrorsAfterParsing);
                    break;

                case 2:
                    buttonBack.Enabled = true;
                    buttonNext.Enabled = false;
                    buttonFinish.Enabled = true;
                    panelStep1.Visible = false;
                    panelStep2.Visible = true;

                    dataGridConvertedPreView.Columns["message"].Visible = true;

                    // Example: 3 mapping errors and 2 warnings show 5.
                    checkBoxDisplayErrors2.Text = string.Format(AppStrings.appDisplayErrors, m_numErrorsAfterMapping+m_numWarningsAfterMapping);
                    break;
            }
        }

       

        private void CheckBoxDelimeterTab_CheckedChanged(object sender, EventArgs e)
        {
            // Suppressed while Load picks the default delimiter. Otherwise each toggle reparses
            // with the new delimiter set.
            if (!m_disableEvents)
            {
                ProcessReadAndParseData();
            }
        }

        private void CheckBoxDelimiterComma_CheckedChanged(object sender, EventArgs e)
        {
            // GetImportSettings rebuilds the whole delimiter list, so turning comma on or off
            // reparses with every box's current state.
            if (!m_disableEvents)
            {
                ProcessReadAndParseData();
            }
        }

        private void CheckBoxDelimiterOther_CheckedChanged(object sender, EventArgs e)
        {
            // With the "other" text empty, GetImportSettings adds nothing for this box, but the
            // DoWork check still counts it as checked.
            if (!m_disableEvents)
            {
                ProcessReadAndParseData();
            }
        }

        private void CheckBoxDelimiterSemiColon_CheckedChanged(object sender, EventArgs e)
        {
            // Same reparse as the other delimiter boxes.
            if (!m_disableEvents)
            {
                ProcessReadAndParseData();
            }
        }

        private void CheckBoxFieldsEnclosedInQuotes_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_disableEvents)
            {
                // Quoting changes how fields split, so the whole file is parsed again.
                ProcessReadAndParseData();
            }
        }

        private void DataGridConvertedPreView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.Value != null)
            {
                var cell = dataGridConvertedPreView.Rows[e.RowIndex].Cells[e.ColumnIndex];

            }
        }

        private void NumericStartImportAtRow_ValueChanged(object sender, EventArgs e)
        {
            if (!m_disableEvents)
            {
                // Spin buttons and committed values arrive here. Typing also raises KeyUp, which
                // requests a parse of its own.
                ProcessReadAndParseData();
            }
        }

        private void TextBoxDelimiterOther_TextChanged(object sender, EventArgs e)
        {
            // Empty text never reparses. If the "other" box is unchecked, checking it raises
            // CheckBoxDelimiterOther_CheckedChanged, which starts the parse, so only one path
            // runs.
            if (!m_disableEvents && (textBoxDelimiterOther.Text != string.Empty))
            {
                if (checkBoxDelimiterOther.Checked)
                {
                    // The combos are rebuilt from the current preview table before the new parse.
                    // Its completion handler rebuilds them again from the new table.
                    PopulateComboboxesForDataMapping();
                    // Reads the combos just refilled, so m_columnMap holds the default columns of
                    // the current table.
                    GetDataMapping();
                    ProcessReadAndParseData();
                }
                else
                {
                    // Checking the box raises its CheckedChanged handler, which starts the parse.
                    checkBoxDelimiterOther.Checked = true;
                }
            }
        }
        #region Enums

        /// <summary>
        /// Idle re-enables the controls and reapplies the step. The three busy states disable the
        /// controls and differ in status text and progress bar visibility.
        /// </summary>
        private enum AppStates
        {
            Idle,
            ReadAndParseData,
            MappingData,
            SaveData
        }

        #endregion Enums
        #region WinForm methods

        /// <summary>
        /// components is null here because InitializeComponent never assigns it. The child controls
        /// are disposed by base.Dispose through the Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

  

       

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormImportLocationSettings));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            panelButtons = new System.Windows.Forms.Panel();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonFinish = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusWarningImage = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelStep2 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dataGridConvertedPreView = new System.Windows.Forms.DataGridView();
            this.status2 = new System.Windows.Forms.DataGridViewImageColumn();
            this.message = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.location = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.field_sequence_number = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cablelength = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.topofcasing = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.field_action_diver = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.field_sample_rate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.field_instructions = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.maxdifferencemanualmeasurementdiver = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.field_max_project_time_and_diver_time_difference = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.checkBoxDisplayErrors2 = new System.Windows.Forms.CheckBox();
            this.textBoxTitle2 = new System.Windows.Forms.TextBox();
            this.groupBoxStep2 = new System.Windows.Forms.GroupBox();
            this.comboBoxSequenceNumber = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxDifferenceProjectAndDiverTimeUnitSource = new System.Windows.Forms.ComboBox();
            this.comboBoxDifferenceProjectAndDiverTime = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxFieldInstructions = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxSampleIntervalUnitSource = new System.Windows.Forms.ComboBox();
            this.comboBoxSampleInterval = new System.Windows.Forms.ComboBox();
            this.comboBoxAction = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxDifferenceManualDiverUnitSource = new System.Windows.Forms.ComboBox();
            this.comboBoxDifferenceManualAndDiver = new System.Windows.Forms.ComboBox();
            this.labelMaxDiffManualDiver = new System.Windows.Forms.Label();
            this.comboBoxTopOfCasingUnitSource = new System.Windows.Forms.ComboBox();
            this.comboBoxTopOfCasingSource = new System.Windows.Forms.ComboBox();
            this.labelTopOfCasing = new System.Windows.Forms.Label();
            this.checkBoxAddLocationIfNotExists = new System.Windows.Forms.CheckBox();
            this.labelFormatUnit = new System.Windows.Forms.Label();
            this.labelSource = new System.Windows.Forms.Label();
            this.labelDestination = new System.Windows.Forms.Label();
            this.comboBoxCableLengthUnitSource = new System.Windows.Forms.ComboBox();
            this.comboBoxCableLengthSource = new System.Windows.Forms.ComboBox();
            this.comboBoxMonitoringPoint = new System.Windows.Forms.ComboBox();
            this.labelCableLength = new System.Windows.Forms.Label();
            this.labelMonPoint = new System.Windows.Forms.Label();
            this.groupBoxDelimiters = new System.Windows.Forms.GroupBox();
            this.textBoxDelimiterOther = new System.Windows.Forms.TextBox();
            this.checkBoxDelimiterOther = new System.Windows.Forms.CheckBox();
            this.checkBoxDelimiterComma = new System.Windows.Forms.CheckBox();
            this.checkBoxDelimiterSemiColon = new System.Windows.Forms.CheckBox();
            this.checkBoxDelimeterTab = new System.Windows.Forms.CheckBox();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.groupBoxDataPreview = new System.Windows.Forms.GroupBox();
            this.checkBoxDisplayErrors1 = new System.Windows.Forms.CheckBox();
            this.dataGridViewPreviewData = new System.Windows.Forms.DataGridView();
            this.status = new System.Windows.Forms.DataGridViewImageColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxFirstRowContainsHeader = new System.Windows.Forms.CheckBox();
            this.numericStartImportAtRow = new System.Windows.Forms.NumericUpDown();
            this.checkBoxFieldsEnclosedInQuotes = new System.Windows.Forms.CheckBox();
            this.panelStep1 = new System.Windows.Forms.Panel();
            panelButtons.SuspendLayout();
            statusStrip1.SuspendLayout();
            this.panelStep2.SuspendLayout();
            this.groupBoxStep2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridConvertedPreView)).BeginInit();
            this.groupBoxDelimiters.SuspendLayout();
            this.groupBoxDataPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPreviewData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericStartImportAtRow)).BeginInit();
            this.panelStep1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelButtons
            // 
            resources.ApplyResources(panelButtons, "panelButtons");
            panelButtons.Controls.Add(this.buttonNext);
            panelButtons.Controls.Add(this.buttonFinish);
            panelButtons.Controls.Add(this.buttonCancel);
            panelButtons.Controls.Add(this.buttonBack);
            panelButtons.Name = "panelButtons";
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.ButtonNext_Click);
            // 
            // buttonFinish
            // 
            resources.ApplyResources(this.buttonFinish, "buttonFinish");
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.UseVisualStyleBackColor = true;
            this.buttonFinish.Click += new System.EventHandler(this.ButtonFinish_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonBack
            // 
            resources.ApplyResources(this.buttonBack, "buttonBack");
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.ButtonBack_Click);
            // 
            // statusStrip1
            // 
            resources.ApplyResources(statusStrip1, "statusStrip1");
            statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusWarningImage,
            this.toolStripProgressBar1,
            this.toolStripStatusLabel1});
            statusStrip1.Name = "statusStrip1";
            statusStrip1.SizingGrip = false;
            // 
            // toolStripStatusWarningImage
            // 
            resources.ApplyResources(this.toolStripStatusWarningImage, "toolStripStatusWarningImage");
            this.toolStripStatusWarningImage.Name = "toolStripStatusWarningImage";
            // 
            // toolStripProgressBar1
            // 
            resources.ApplyResources(this.toolStripProgressBar1, "toolStripProgressBar1");
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            // 
            // toolStripStatusLabel1
            // 
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            // 
            // panelStep2
            // 
            resources.ApplyResources(this.panelStep2, "panelStep2");
            this.panelStep2.Controls.Add(this.textBoxTitle2);
            this.panelStep2.Controls.Add(this.groupBoxStep2);
            this.panelStep2.Controls.Add(this.groupBox1);
            this.panelStep2.Name = "panelStep2";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.dataGridConvertedPreView);
            this.groupBox1.Controls.Add(this.checkBoxDisplayErrors2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // dataGridConvertedPreView
            // 
            resources.ApplyResources(this.dataGridConvertedPreView, "dataGridConvertedPreView");
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridConvertedPreView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridConvertedPreView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.status2,
            this.message,
            this.location,
            this.field_sequence_number,
            this.cablelength,
            this.topofcasing,
            this.field_action_diver,
            this.field_sample_rate,
            this.field_instructions,
            this.maxdifferencemanualmeasurementdiver,
            this.field_max_project_time_and_diver_time_difference});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridConvertedPreView.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridConvertedPreView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridConvertedPreView.Name = "dataGridConvertedPreView";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridConvertedPreView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridConvertedPreView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.DataGridConvertedPreView_CellFormatting);
            // 
            // status2
            // 
            this.status2.DataPropertyName = "status";
            this.status2.FillWeight = 8F;
            resources.ApplyResources(this.status2, "status2");
            this.status2.Name = "status2";
            this.status2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.status2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // message
            // 
            this.message.DataPropertyName = "message";
            this.message.FillWeight = 30F;
            resources.ApplyResources(this.message, "message");
            this.message.Name = "message";
            this.message.ReadOnly = true;
            // 
            // location
            // 
            this.location.DataPropertyName = "location";
            resources.ApplyResources(this.location, "location");
            this.location.Name = "location";
            // 
            // field_sequence_number
            // 
            this.field_sequence_number.DataPropertyName = "field_sequence_number";
            resources.ApplyResources(this.field_sequence_number, "field_sequence_number");
            this.field_sequence_number.Name = "field_sequence_number";
            // 
            // cablelength
            // 
            this.cablelength.DataPropertyName = "cablelength";
            this.cablelength.FillWeight = 15F;
            resources.ApplyResources(this.cablelength, "cablelength");
            this.cablelength.Name = "cablelength";
            // 
            // topofcasing
            // 
            this.topofcasing.DataPropertyName = "topofcasing";
            resources.ApplyResources(this.topofcasing, "topofcasing");
            this.topofcasing.Name = "topofcasing";
            // 
            // field_action_diver
            // 
            this.field_action_diver.DataPropertyName = "field_action_diver";
            resources.ApplyResources(this.field_action_diver, "field_action_diver");
            this.field_action_diver.Name = "field_action_diver";
            // 
            // field_sample_rate
            // 
            this.field_sample_rate.DataPropertyName = "field_sample_rate";
            resources.ApplyResources(this.field_sample_rate, "field_sample_rate");
            this.field_sample_rate.Name = "field_sample_rate";
            // 
            // field_instructions
            // 
            this.field_instructions.DataPropertyName = "field_instructions";
            resources.ApplyResources(this.field_instructions, "field_instructions");
            this.field_instructions.Name = "field_instructions";
            // 
            // maxdifferencemanualmeasurementdiver
            // 
            this.maxdifferencemanualmeasurementdiver.DataPropertyName = "maxdifferencemanualmeasurementdiver";
            resources.ApplyResources(this.maxdifferencemanualmeasurementdiver, "maxdifferencemanualmeasurementdiver");
            this.maxdifferencemanualmeasurementdiver.Name = "maxdifferencemanualmeasurementdiver";
            // 
            // field_max_project_time_and_diver_time_difference
            // 
            this.field_max_project_time_and_diver_time_difference.DataPropertyName = "field_max_project_time_and_diver_time_difference";
            resources.ApplyResources(this.field_max_project_time_and_diver_time_difference, "field_max_project_time_and_diver_time_difference");
            this.field_max_project_time_and_diver_time_difference.Name = "field_max_project_time_and_diver_time_difference";
            // 
            // checkBoxDisplayErrors2
            // 
            resources.ApplyResources(this.checkBoxDisplayErrors2, "checkBoxDisplayErrors2");
            this.checkBoxDisplayErrors2.Name = "checkBoxDisplayErrors2";
            this.checkBoxDisplayErrors2.UseVisualStyleBackColor = true;
            this.checkBoxDisplayErrors2.CheckedChanged += new System.EventHandler(this.CheckBoxDisplayErrors2_CheckedChanged);
            // 
            // textBoxTitle2
            // 
            resources.ApplyResources(this.textBoxTitle2, "textBoxTitle2");
            this.textBoxTitle2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxTitle2.Name = "textBoxTitle2";
            this.textBoxTitle2.ReadOnly = true;
            this.textBoxTitle2.TabStop = false;
            // 
            // groupBoxStep2
            // 
            resources.ApplyResources(this.groupBoxStep2, "groupBoxStep2");
            this.groupBoxStep2.Controls.Add(this.comboBoxSequenceNumber);
            this.groupBoxStep2.Controls.Add(this.label9);
            this.groupBoxStep2.Controls.Add(this.comboBoxDifferenceProjectAndDiverTimeUnitSource);
            this.groupBoxStep2.Controls.Add(this.comboBoxDifferenceProjectAndDiverTime);
            this.groupBoxStep2.Controls.Add(this.label2);
            this.groupBoxStep2.Controls.Add(this.comboBoxFieldInstructions);
            this.groupBoxStep2.Controls.Add(this.label3);
            this.groupBoxStep2.Controls.Add(this.label4);
            this.groupBoxStep2.Controls.Add(this.label5);
            this.groupBoxStep2.Controls.Add(this.label6);
            this.groupBoxStep2.Controls.Add(this.comboBoxSampleIntervalUnitSource);
            this.groupBoxStep2.Controls.Add(this.comboBoxSampleInterval);
            this.groupBoxStep2.Controls.Add(this.comboBoxAction);
            this.groupBoxStep2.Controls.Add(this.label7);
            this.groupBoxStep2.Controls.Add(this.label8);
            this.groupBoxStep2.Controls.Add(this.comboBoxDifferenceManualDiverUnitSource);
            this.groupBoxStep2.Controls.Add(this.comboBoxDifferenceManualAndDiver);
            this.groupBoxStep2.Controls.Add(this.labelMaxDiffManualDiver);
            this.groupBoxStep2.Controls.Add(this.comboBoxTopOfCasingUnitSource);
            this.groupBoxStep2.Controls.Add(this.comboBoxTopOfCasingSource);
            this.groupBoxStep2.Controls.Add(this.labelTopOfCasing);
            this.groupBoxStep2.Controls.Add(this.checkBoxAddLocationIfNotExists);
            this.groupBoxStep2.Controls.Add(this.labelFormatUnit);
            this.groupBoxStep2.Controls.Add(this.labelSource);
            this.groupBoxStep2.Controls.Add(this.labelDestination);
            this.groupBoxStep2.Controls.Add(this.comboBoxCableLengthUnitSource);
            this.groupBoxStep2.Controls.Add(this.comboBoxCableLengthSource);
            this.groupBoxStep2.Controls.Add(this.comboBoxMonitoringPoint);
            this.groupBoxStep2.Controls.Add(this.labelCableLength);
            this.groupBoxStep2.Controls.Add(this.labelMonPoint);
            this.groupBoxStep2.Name = "groupBoxStep2";
            this.groupBoxStep2.TabStop = false;
            // 
            // comboBoxSequenceNumber
            // 
            resources.ApplyResources(this.comboBoxSequenceNumber, "comboBoxSequenceNumber");
            this.comboBoxSequenceNumber.FormattingEnabled = true;
            this.comboBoxSequenceNumber.Name = "comboBoxSequenceNumber";
            this.comboBoxSequenceNumber.SelectedIndexChanged += new System.EventHandler(this.ComboBoxSequenceNumber_SelectedIndexChanged);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // comboBoxDifferenceProjectAndDiverTimeUnitSource
            // 
            resources.ApplyResources(this.comboBoxDifferenceProjectAndDiverTimeUnitSource, "comboBoxDifferenceProjectAndDiverTimeUnitSource");
            this.comboBoxDifferenceProjectAndDiverTimeUnitSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDifferenceProjectAndDiverTimeUnitSource.FormattingEnabled = true;
            this.comboBoxDifferenceProjectAndDiverTimeUnitSource.Items.AddRange(new object[] {
            resources.GetString("comboBoxDifferenceProjectAndDiverTimeUnitSource.Items")});
            this.comboBoxDifferenceProjectAndDiverTimeUnitSource.Name = "comboBoxDifferenceProjectAndDiverTimeUnitSource";
            // 
            // comboBoxDifferenceProjectAndDiverTime
            // 
            resources.ApplyResources(this.comboBoxDifferenceProjectAndDiverTime, "comboBoxDifferenceProjectAndDiverTime");
            this.comboBoxDifferenceProjectAndDiverTime.FormattingEnabled = true;
            this.comboBoxDifferenceProjectAndDiverTime.Name = "comboBoxDifferenceProjectAndDiverTime";
            this.comboBoxDifferenceProjectAndDiverTime.SelectedIndexChanged += new System.EventHandler(this.ComboBoxDifferenceProjectAndDiverTime_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // comboBoxFieldInstructions
            // 
            resources.ApplyResources(this.comboBoxFieldInstructions, "comboBoxFieldInstructions");
            this.comboBoxFieldInstructions.FormattingEnabled = true;
            this.comboBoxFieldInstructions.Name = "comboBoxFieldInstructions";
            this.comboBoxFieldInstructions.SelectedIndexChanged += new System.EventHandler(this.ComboBoxFieldInstructions_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // comboBoxSampleIntervalUnitSource
            // 
            resources.ApplyResources(this.comboBoxSampleIntervalUnitSource, "comboBoxSampleIntervalUnitSource");
            this.comboBoxSampleIntervalUnitSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSampleIntervalUnitSource.FormattingEnabled = true;
            this.comboBoxSampleIntervalUnitSource.Items.AddRange(new object[] {
            resources.GetString("comboBoxSampleIntervalUnitSource.Items"),
            resources.GetString("comboBoxSampleIntervalUnitSource.Items1"),
            resources.GetString("comboBoxSampleIntervalUnitSource.Items2")});
            this.comboBoxSampleIntervalUnitSource.Name = "comboBoxSampleIntervalUnitSource";
            // 
            // comboBoxSampleInterval
            // 
            resources.ApplyResources(this.comboBoxSampleInterval, "comboBoxSampleInterval");
            this.comboBoxSampleInterval.FormattingEnabled = true;
            this.comboBoxSampleInterval.Name = "comboBoxSampleInterval";
            this.comboBoxSampleInterval.SelectedIndexChanged += new System.EventHandler(this.ComboBoxSampleInterval_SelectedIndexChanged);
            // 
            // comboBoxAction
            // 
            resources.ApplyResources(this.comboBoxAction, "comboBoxAction");
            this.comboBoxAction.FormattingEnabled = true;
            this.comboBoxAction.Name = "comboBoxAction";
            this.comboBoxAction.SelectedIndexChanged += new System.EventHandler(this.ComboBoxAction_SelectedIndexChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // comboBoxDifferenceManualDiverUnitSource
            // 
            resources.ApplyResources(this.comboBoxDifferenceManualDiverUnitSource, "comboBoxDifferenceManualDiverUnitSource");
            this.comboBoxDifferenceManualDiverUnitSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDifferenceManualDiverUnitSource.FormattingEnabled = true;
            this.comboBoxDifferenceManualDiverUnitSource.Name = "comboBoxDifferenceManualDiverUnitSource";
            // 
            // comboBoxDifferenceManualAndDiver
            // 
            resources.ApplyResources(this.comboBoxDifferenceManualAndDiver, "comboBoxDifferenceManualAndDiver");
            this.comboBoxDifferenceManualAndDiver.FormattingEnabled = true;
            this.comboBoxDifferenceManualAndDiver.Name = "comboBoxDifferenceManualAndDiver";
            this.comboBoxDifferenceManualAndDiver.SelectedIndexChanged += new System.EventHandler(this.ComboBoxDifferenceManualAndDiver_SelectedIndexChanged);
            // 
            // labelMaxDiffManualDiver
            // 
            resources.ApplyResources(this.labelMaxDiffManualDiver, "labelMaxDiffManualDiver");
            this.labelMaxDiffManualDiver.Name = "labelMaxDiffManualDiver";
            // 
            // comboBoxTopOfCasingUnitSource
            // 
            resources.ApplyResources(this.comboBoxTopOfCasingUnitSource, "comboBoxTopOfCasingUnitSource");
            this.comboBoxTopOfCasingUnitSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTopOfCasingUnitSource.FormattingEnabled = true;
            this.comboBoxTopOfCasingUnitSource.Name = "comboBoxTopOfCasingUnitSource";
            // 
            // comboBoxTopOfCasingSource
            // 
            resources.ApplyResources(this.comboBoxTopOfCasingSource, "comboBoxTopOfCasingSource");
            this.comboBoxTopOfCasingSource.FormattingEnabled = true;
            this.comboBoxTopOfCasingSource.Name = "comboBoxTopOfCasingSource";
            this.comboBoxTopOfCasingSource.SelectedIndexChanged += new System.EventHandler(this.ComboBoxTopOfCasingSource_SelectedIndexChanged);
            // 
            // labelTopOfCasing
            // 
            resources.ApplyResources(this.labelTopOfCasing, "labelTopOfCasing");
            this.labelTopOfCasing.Name = "labelTopOfCasing";
            // 
            // checkBoxAddLocationIfNotExists
            // 
            resources.ApplyResources(this.checkBoxAddLocationIfNotExists, "checkBoxAddLocationIfNotExists");
            this.checkBoxAddLocationIfNotExists.Checked = true;
            this.checkBoxAddLocationIfNotExists.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAddLocationIfNotExists.Name = "checkBoxAddLocationIfNotExists";
            this.checkBoxAddLocationIfNotExists.UseVisualStyleBackColor = true;
            this.checkBoxAddLocationIfNotExists.CheckedChanged += new System.EventHandler(this.CheckBoxAddLocationIfNotExists_CheckedChanged);
            // 
            // labelFormatUnit
            // 
            resources.ApplyResources(this.labelFormatUnit, "labelFormatUnit");
            this.labelFormatUnit.Name = "labelFormatUnit";
            // 
            // labelSource
            // 
            resources.ApplyResources(this.labelSource, "labelSource");
            this.labelSource.Name = "labelSource";
            // 
            // labelDestination
            // 
            resources.ApplyResources(this.labelDestination, "labelDestination");
            this.labelDestination.Name = "labelDestination";
            // 
            // comboBoxCableLengthUnitSource
            // 
            resources.ApplyResources(this.comboBoxCableLengthUnitSource, "comboBoxCableLengthUnitSource");
            this.comboBoxCableLengthUnitSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCableLengthUnitSource.FormattingEnabled = true;
            this.comboBoxCableLengthUnitSource.Name = "comboBoxCableLengthUnitSource";
            // 
            // comboBoxCableLengthSource
            // 
            resources.ApplyResources(this.comboBoxCableLengthSource, "comboBoxCableLengthSource");
            this.comboBoxCableLengthSource.FormattingEnabled = true;
            this.comboBoxCableLengthSource.Name = "comboBoxCableLengthSource";
            this.comboBoxCableLengthSource.SelectedIndexChanged += new System.EventHandler(this.ComboBoxCableLengthSource_SelectedIndexChanged);
            // 
            // comboBoxMonitoringPoint
            // 
            resources.ApplyResources(this.comboBoxMonitoringPoint, "comboBoxMonitoringPoint");
            this.comboBoxMonitoringPoint.FormattingEnabled = true;
            this.comboBoxMonitoringPoint.Name = "comboBoxMonitoringPoint";
            this.comboBoxMonitoringPoint.SelectedIndexChanged += new System.EventHandler(this.ComboBoxMonitoringPoint_SelectedIndexChanged);
            // 
            // labelCableLength
            // 
            resources.ApplyResources(this.labelCableLength, "labelCableLength");
            this.labelCableLength.Name = "labelCableLength";
            // 
            // labelMonPoint
            // 
            resources.ApplyResources(this.labelMonPoint, "labelMonPoint");
            this.labelMonPoint.Name = "labelMonPoint";
            // 
            // groupBoxDelimiters
            // 
            resources.ApplyResources(this.groupBoxDelimiters, "groupBoxDelimiters");
            this.groupBoxDelimiters.Controls.Add(this.textBoxDelimiterOther);
            this.groupBoxDelimiters.Controls.Add(this.checkBoxDelimiterOther);
            this.groupBoxDelimiters.Controls.Add(this.checkBoxDelimiterComma);
            this.groupBoxDelimiters.Controls.Add(this.checkBoxDelimiterSemiColon);
            this.groupBoxDelimiters.Controls.Add(this.checkBoxDelimeterTab);
            this.groupBoxDelimiters.Name = "groupBoxDelimiters";
            this.groupBoxDelimiters.TabStop = false;
            // 
            // textBoxDelimiterOther
            // 
            resources.ApplyResources(this.textBoxDelimiterOther, "textBoxDelimiterOther");
            this.textBoxDelimiterOther.Name = "textBoxDelimiterOther";
            this.textBoxDelimiterOther.TextChanged += new System.EventHandler(this.TextBoxDelimiterOther_TextChanged);
            // 
            // checkBoxDelimiterOther
            // 
            resources.ApplyResources(this.checkBoxDelimiterOther, "checkBoxDelimiterOther");
            this.checkBoxDelimiterOther.Name = "checkBoxDelimiterOther";
            this.checkBoxDelimiterOther.UseVisualStyleBackColor = true;
            this.checkBoxDelimiterOther.CheckedChanged += new System.EventHandler(this.CheckBoxDelimiterOther_CheckedChanged);
            // 
            // checkBoxDelimiterComma
            // 
            resources.ApplyResources(this.checkBoxDelimiterComma, "checkBoxDelimiterComma");
            this.checkBoxDelimiterComma.Name = "checkBoxDelimiterComma";
            this.checkBoxDelimiterComma.UseVisualStyleBackColor = true;
            this.checkBoxDelimiterComma.CheckedChanged += new System.EventHandler(this.CheckBoxDelimiterComma_CheckedChanged);
            // 
            // checkBoxDelimiterSemiColon
            // 
            resources.ApplyResources(this.checkBoxDelimiterSemiColon, "checkBoxDelimiterSemiColon");
            this.checkBoxDelimiterSemiColon.Name = "checkBoxDelimiterSemiColon";
            this.checkBoxDelimiterSemiColon.UseVisualStyleBackColor = true;
            this.checkBoxDelimiterSemiColon.CheckedChanged += new System.EventHandler(this.CheckBoxDelimiterSemiColon_CheckedChanged);
            // 
            // checkBoxDelimeterTab
            // 
            resources.ApplyResources(this.checkBoxDelimeterTab, "checkBoxDelimeterTab");
            this.checkBoxDelimeterTab.Name = "checkBoxDelimeterTab";
            this.checkBoxDelimeterTab.UseVisualStyleBackColor = true;
            this.checkBoxDelimeterTab.CheckedChanged += new System.EventHandler(this.CheckBoxDelimeterTab_CheckedChanged);
            // 
            // textBoxTitle
            // 
            resources.ApplyResources(this.textBoxTitle, "textBoxTitle");
            this.textBoxTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.ReadOnly = true;
            this.textBoxTitle.TabStop = false;
            // 
            // groupBoxDataPreview
            // 
            resources.ApplyResources(this.groupBoxDataPreview, "groupBoxDataPreview");
            this.groupBoxDataPreview.Controls.Add(this.checkBoxDisplayErrors1);
            this.groupBoxDataPreview.Controls.Add(this.dataGridViewPreviewData);
            this.groupBoxDataPreview.Name = "groupBoxDataPreview";
            this.groupBoxDataPreview.TabStop = false;
            // 
            // checkBoxDisplayErrors1
            // 
            resources.ApplyResources(this.checkBoxDisplayErrors1, "checkBoxDisplayErrors1");
            this.checkBoxDisplayErrors1.Name = "checkBoxDisplayErrors1";
            this.checkBoxDisplayErrors1.UseVisualStyleBackColor = true;
            this.checkBoxDisplayErrors1.CheckedChanged += new System.EventHandler(this.CheckBoxDisplayErrors1_CheckedChanged);
            // 
            // dataGridViewPreviewData
            // 
            resources.ApplyResources(this.dataGridViewPreviewData, "dataGridViewPreviewData");
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewPreviewData.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewPreviewData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPreviewData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.status});
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewPreviewData.DefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewPreviewData.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewPreviewData.Name = "dataGridViewPreviewData";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewPreviewData.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            // 
            // status
            // 
            this.status.DataPropertyName = "status";
            resources.ApplyResources(this.status, "status");
            this.status.Name = "status";
            this.status.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.status.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // checkBoxFirstRowContainsHeader
            // 
            resources.ApplyResources(this.checkBoxFirstRowContainsHeader, "checkBoxFirstRowContainsHeader");
            this.checkBoxFirstRowContainsHeader.Checked = true;
            this.checkBoxFirstRowContainsHeader.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxFirstRowContainsHeader.Name = "checkBoxFirstRowContainsHeader";
            this.checkBoxFirstRowContainsHeader.UseVisualStyleBackColor = true;
            this.checkBoxFirstRowContainsHeader.CheckedChanged += new System.EventHandler(this.CheckBoxFirstRowContainsHeader_CheckedChanged);
            // 
            // numericStartImportAtRow
            // 
            resources.ApplyResources(this.numericStartImportAtRow, "numericStartImportAtRow");
            this.numericStartImportAtRow.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericStartImportAtRow.Name = "numericStartImportAtRow";
            this.numericStartImportAtRow.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericStartImportAtRow.ValueChanged += new System.EventHandler(this.NumericStartImportAtRow_ValueChanged);
            this.numericStartImportAtRow.KeyUp += new System.Windows.Forms.KeyEventHandler(this.NumericStartImportAtRow_KeyUp);
            // 
            // checkBoxFieldsEnclosedInQuotes
            // 
            resources.ApplyResources(this.checkBoxFieldsEnclosedInQuotes, "checkBoxFieldsEnclosedInQuotes");
            this.checkBoxFieldsEnclosedInQuotes.Name = "checkBoxFieldsEnclosedInQuotes";
            this.checkBoxFieldsEnclosedInQuotes.UseVisualStyleBackColor = true;
            this.checkBoxFieldsEnclosedInQuotes.CheckedChanged += new System.EventHandler(this.CheckBoxFieldsEnclosedInQuotes_CheckedChanged);
            // 
            // panelStep1
            // 
            resources.ApplyResources(this.panelStep1, "panelStep1");
            this.panelStep1.Controls.Add(this.checkBoxFieldsEnclosedInQuotes);
            this.panelStep1.Controls.Add(this.numericStartImportAtRow);
            this.panelStep1.Controls.Add(this.checkBoxFirstRowContainsHeader);
            this.panelStep1.Controls.Add(this.label1);
            this.panelStep1.Controls.Add(this.groupBoxDataPreview);
            this.panelStep1.Controls.Add(this.textBoxTitle);
            this.panelStep1.Controls.Add(this.groupBoxDelimiters);
            this.panelStep1.Name = "panelStep1";
            // 
            // FormImportLocationSettings
            // 
            this.AcceptButton = this.buttonNext;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelStep2);
            this.Controls.Add(this.panelStep1);
            this.Controls.Add(statusStrip1);
            this.Controls.Add(panelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormImportLocationSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.FormImportLocationSettings_Load);
            panelButtons.ResumeLayout(false);
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            this.panelStep2.ResumeLayout(false);
            this.panelStep2.PerformLayout();
            this.groupBoxStep2.ResumeLayout(false);
            this.groupBoxStep2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridConvertedPreView)).EndInit();
            this.groupBoxDelimiters.ResumeLayout(false);
            this.groupBoxDelimiters.PerformLayout();
            this.groupBoxDataPreview.ResumeLayout(false);
            this.groupBoxDataPreview.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPreviewData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericStartImportAtRow)).EndInit();
            this.panelStep1.ResumeLayout(false);
            this.panelStep1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Never assigned in this form, so Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds the Next, Finish, Cancel and Back buttons, which SetAppState and UpdateForm enable
        /// and disable.
        /// </summary>
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button buttonFinish;
        /// <summary>
        /// CancelButton of the form with DialogResult.Cancel. Its close goes through OnFormClosing
        /// like any other close.
        /// </summary>
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonBack;
        /// <summary>
        /// AcceptButton of the form, so Enter moves to step 2 while the button is enabled.
        /// </summary>
        private System.Windows.Forms.Button buttonNext;
        /// <summary>
        /// SetAppState makes it visible for Idle and parsing. The mapping and save states leave it
        /// as it was.
        /// </summary>
        private System.Windows.Forms.StatusStrip statusStrip1;
        /// <summary>
        /// Shown only on step 2 by UpdateForm.
        /// </summary>
        private System.Windows.Forms.Panel panelStep2;
        private System.Windows.Forms.GroupBox groupBoxStep2;
        /// <summary>
        /// Bound to its own copy of the unit table in Load. FormOk unboxes its SelectedValue.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxCableLengthUnitSource;
        /// <summary>
        /// Its selection fills m_columnMap[2] and adjusts the cable-length unit combo.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxCableLengthSource;
        /// <summary>
        /// Its selection fills m_columnMap[0]. A change also unchecks the step-2 error filter.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxMonitoringPoint;
        private System.Windows.Forms.Label labelCableLength;
        private System.Windows.Forms.Label labelMonPoint;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Its designer columns bind by DataPropertyName to m_dataTableFromCsv and are looked up by
        /// Name for headers and widths.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridConvertedPreView;
        /// <summary>
        /// Hidden by EnableSourceTargetFieldsAndButtons in every call.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusWarningImage;
        /// <summary>
        /// All three progress handlers cap their values at its Maximum.
        /// </summary>
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        /// <summary>
        /// Its text shows the mapping error plus warning count, and checking it filters the
        /// converted table.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxDisplayErrors2;
        private System.Windows.Forms.TextBox textBoxTitle2;
        private System.Windows.Forms.Label labelDestination;
        private System.Windows.Forms.Label labelFormatUnit;
        private System.Windows.Forms.Label labelSource;
        private System.Windows.Forms.GroupBox groupBoxDelimiters;
        /// <summary>
        /// Its text counts as a delimiter only when checkBoxDelimiterOther is checked and the text
        /// is not empty.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxDelimiterOther;
        private System.Windows.Forms.CheckBox checkBoxDelimiterOther;
        private System.Windows.Forms.CheckBox checkBoxDelimiterComma;
        private System.Windows.Forms.CheckBox checkBoxDelimiterSemiColon;
        /// <summary>
        /// Adds "\t" first in the delimiter list when checked.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxDelimeterTab;
        private System.Windows.Forms.TextBox textBoxTitle;
        private System.Windows.Forms.GroupBox groupBoxDataPreview;
        /// <summary>
        /// Its text shows the controller's parse error count, and checking it filters the step-1
        /// preview.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxDisplayErrors1;
        /// <summary>
        /// Bound to m_dataTableImportData. Its status column is the only designer column here.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridViewPreviewData;
        /// <summary>
        /// Bound by DataPropertyName to the parsed table's status column. The completion handler
        /// sets its width to 8 percent.
        /// </summary>
        private System.Windows.Forms.DataGridViewImageColumn status;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxFirstRowContainsHeader;
        /// <summary>
        /// Minimum and initial value are both 1, so m_startImportAtRow is never below 1.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericStartImportAtRow;
        private System.Windows.Forms.CheckBox checkBoxFieldsEnclosedInQuotes;
        /// <summary>
        /// Shown only on step 1 by UpdateForm.
        /// </summary>
        private System.Windows.Forms.Panel panelStep1;
        /// <summary>
        /// Checked by default in the designer. Both the map and save workers read it.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxAddLocationIfNotExists;
        private System.Windows.Forms.ComboBox comboBoxDifferenceManualAndDiver;
        private System.Windows.Forms.Label labelMaxDiffManualDiver;
        private System.Windows.Forms.ComboBox comboBoxTopOfCasingUnitSource;
        private System.Windows.Forms.ComboBox comboBoxTopOfCasingSource;
        private System.Windows.Forms.Label labelTopOfCasing;
        private System.Windows.Forms.ComboBox comboBoxDifferenceManualDiverUnitSource;
        /// <summary>
        /// DropDownList with one designer item. Its SelectedIndex is cast to LoggerSampleRateUnit
        /// at Finish.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxDifferenceProjectAndDiverTimeUnitSource;
        private System.Windows.Forms.ComboBox comboBoxDifferenceProjectAndDiverTime;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxFieldInstructions;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// DropDownList with three designer items. Their order must follow LoggerSampleRateUnit,
        /// because the index is cast to that enum.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxSampleIntervalUnitSource;
        private System.Windows.Forms.ComboBox comboBoxSampleInterval;
        private System.Windows.Forms.ComboBox comboBoxAction;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox comboBoxSequenceNumber;
        private System.Windows.Forms.Label label9;
        /// <summary>
        /// Bound to the table column status, even though the grid column is named status2. The
        /// mapping completion handler looks it up by the name status2.
        /// </summary>
        private System.Windows.Forms.DataGridViewImageColumn status2;
        /// <summary>
        /// Bound to the message column. Both its visibility and its width are set again after each
        /// mapping.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn message;
        /// <summary>
        /// Receives the source column chosen in comboBoxMonitoringPoint through m_columnMap[0].
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn location;
        private System.Windows.Forms.DataGridViewTextBoxColumn field_sequence_number;
        /// <summary>
        /// Its unit code is stored in m_unitList[2] at Finish.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn cablelength;
        private System.Windows.Forms.DataGridViewTextBoxColumn topofcasing;
        private System.Windows.Forms.DataGridViewTextBoxColumn field_action_diver;
        /// <summary>
        /// Its unit is the LoggerSampleRateUnit name stored in m_unitList[5].
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn field_sample_rate;
        private System.Windows.Forms.DataGridViewTextBoxColumn field_instructions;
        private System.Windows.Forms.DataGridViewTextBoxColumn maxdifferencemanualmeasurementdiver;
        /// <summary>
        /// The last designer column, index 10. The mapping completion handler's width loop
        /// therefore sets it to 10 percent.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn field_max_project_time_and_diver_time_difference;

        #endregion
        #endregion WinForm methods
    }
}
