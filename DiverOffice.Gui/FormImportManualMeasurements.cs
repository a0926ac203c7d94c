/*
 * Runs a two-step wizard that imports manual measurements from a delimited text file. On load it
 * picks a default delimiter from the culture's list separator and starts a background worker that
 * asks ImportManualMeasurement to parse the file into m_dataTableImportData; every change to the
 * delimiter, header, quote or start-row settings reruns that parse. Its completion handler fills
 * the preview grid and the three column-mapping combo boxes. Next shows step 2 and starts a second
 * worker that maps the chosen columns into m_dataTableManualMeasurements, rerun whenever a
 * mapping, the date format or the monitoring-point option changes. Finish validates the length
 * unit, saves through ImportManualMeasurement and shows the returned log, while SetAppState
 * toggles controls and the status strip around each background run.
 */
using DiverOffice.BL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace DiverOffice.Gui
{
    public partial class FormImportManualMeasurement : Form
    {
        /// <summary>
        /// Shared by all instances; records exceptions caught in both completion handlers, in
        /// Finish and when the parse retry gives up.
        /// </summary>
        private static NLog.Logger nLogger = NLog.LogManager.GetCurrentClassLogger();
        public int m_dataSeriesId = -999;

        /// <summary>
        /// Column names chosen in step 2, always in the order monitoring point, timestamp, value,
        /// as GetDataMapping fills them; handed to the mapping worker.
        /// </summary>
        private readonly string[] m_columnMap = new string[3];

        /// <summary>
        /// Parse result bound to the step 1 preview grid and read by the mapping worker. Each
        /// finished parse replaces the whole object, so the grid must be rebound. The first two
        /// columns are not offered in the mapping combo boxes.
        /// </summary>
        private DataTable m_dataTableImportData = new DataTable();

        /// <summary>
        /// Mapping result bound to the step 2 grid and passed to SaveManualMeasurements. Until the
        /// first mapping finishes it holds the five empty columns added in
        /// InitDataGridViewManualMeasurementData.
        /// </summary>
        private DataTable m_dataTableManualMeasurements = new DataTable();

        /// <summary>
        /// Created by BackgroundWorkerMapDataSetup each time Next is clicked; ProcessMappingData
        /// needs it to exist.
        /// </summary>
        private BackgroundWorker _workerMapData;

        /// <summary>
        /// Created once in Load; all later parses reuse it.
        /// </summary>
        private BackgroundWorker _workerReadAndParseFile;

        private ApplicationUnitController applicationUnitController;

        /// <summary>
        /// Taken from the date combo box's SelectedIndex by a cast, so the order of that box's
        /// items must match the order of the DateFormat values.
        /// </summary>
        private DateFormat m_dateFormat;

        /// <summary>
        /// Filled by GetImportSettings in the order tab, comma, semicolon, other; more than one
        /// delimiter can be active.
        /// </summary>
        private string[] m_delimiters;

        /// <summary>
        /// Snapshot of the quotes check box taken by GetImportSettings and passed to the parser.
        /// </summary>
        private bool m_dataEnclosedInQuotes;

        /// <summary>
        /// Captured before the first UpdateForm call, because UpdateForm overwrites Text with the
        /// formatted title and this original is needed as the format string each time.
        /// </summary>
        private string m_FormTitle;

        /// <summary>
        /// Path given to the constructor; Load closes the form at once if no file exists there.
        /// </summary>
        private string m_csvFilename;

        /// <summary>
        /// Snapshot of the header check box taken before each parse.
        /// </summary>
        private bool m_includesHeader;

        /// <summary>
        /// At least 1, since the up-down control's Minimum is 1.
        /// </summary>
        private int m_startImportAtRow;

        /// <summary>
        /// Does the parsing, mapping and saving, and carries the error counts shown in the check
        /// box captions.
        /// </summary>
        private readonly ImportManualMeasurement m_importManMeas = new ImportManualMeasurement();

        /// <summary>
        /// Current wizard step; UpdateForm handles only 1 and 2, and the Back and Next buttons it
        /// enables keep the value in that range.
        /// </summary>
        private int m_Step = 1;

        /// <summary>
        /// Counts consecutive failed attempts to start a parse; reset on success and when giving
        /// up.
        /// </summary>
        private int trycount = 0;

        public FormImportManualMeasurement(string paramCsvFileName)
        {
            this.InitializeComponent();
            // Must run after InitializeComponent has applied the resource text and before any
            // UpdateForm call.
            this.m_FormTitle = this.Text;
            this.m_csvFilename = paramCsvFileName;
            // Status images the import object uses for rows it reports on.
            this.m_importManMeas.errorSymbol = Properties.Resources.Error16;
            this.m_importManMeas.okSymbol = Properties.Resources.OK16;
            this.applicationUnitController = ApplicationUnitController.GetInstance();
        }

        /// <summary>
        /// Runs on a thread-pool thread, which doesn't inherit the UI culture, so it is set here to
        /// make resource strings come out in the chosen language.
        /// </summary>
        private void BackgroundWorkerReadAndParseFile_DoWork(object sender, DoWorkEventArgs e)
        {
            // Set correct culture for background thread.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(LanguageController.GetInstance().GetCurrentLanguage().Extension);

            BackgroundWorker worker = sender as BackgroundWorker;
            // With no delimiter box ticked the worker returns the marker string instead of a
            // DataTable; the completion handler looks for it in e.Result.
            if (!this.checkBoxDelimiterComma.Checked && !this.checkBoxDelimiterSemiColon.Checked && !this.checkBoxDelimeterTab.Checked && !this.checkBoxDelimiterOther.Checked)
            {
                e.Result = "ErrorDelimiter";
                return;
            }
            var numColumns = 3;
            // Do the task.
            e.Result = this.m_importManMeas.ReadAndParseFile(worker, this.m_csvFilename, this.m_includesHeader,
                this.m_startImportAtRow, this.m_delimiters, this.m_dataEnclosedInQuotes, numColumns);
            // CancelAsync from OnFormClosing only raises this flag; turning it into e.Cancel sends
            // the completion handler into its Cancelled branch, which closes the form.
            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        private void BackgroundWorkerReadAndParseFile_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // ProgressBar throws ArgumentOutOfRangeException for a Value above Maximum, so a
            // report of, say, 104 with a maximum of 100 is shown as 100.
            this.toolStripProgressBar1.Value = Math.Min(e.ProgressPercentage, this.toolStripProgressBar1.Maximum);
        }

        /// <summary>
        /// Runs on the UI thread after the worker ends, in one of four branches: error, missing
        /// delimiter, cancelled, or a parsed DataTable. Whatever happens, finally returns the form
        /// to Idle.
        /// </summary>
        private void BackgroundWorkerReadAndParseFile_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (e.Error != null)
                {
                    MessageBox.Show(e.Error.Message, $"{AppStrings.appImportManualMeasurementErrReadingFile}");
                    // When no delimiter was ticked, ticking comma fires its CheckedChanged
                    // handler, which starts a new parse; finally still runs after the return
                    // below.
                    if (!this.checkBoxDelimiterComma.Checked && !this.checkBoxDelimiterSemiColon.Checked && !this.checkBoxDelimeterTab.Checked && !this.checkBoxDelimiterOther.Checked)
                    {
                        this.checkBoxDelimiterComma.Checked = true;
                        return;
                    }
                }
                else if (!e.Cancelled && e.Result.ToString().Contains("ErrorDelimiter"))
                {
                    MessageBox.Show(AppStrings.appImportManualMeasurementErrDelimiter,
                        ResourceManagerWrapper.MessageBoxTitle);
                    // Re-enables the delimiter boxes so the user can tick one.
                    this.SetFileReadWidgetsVisible(true);
                }
                else if (e.Cancelled)
                {
                    this.toolStripStatusLabel1.Text = $"{AppStrings.appImportManualMeasurementCancel}";
                    // The worker is no longer busy here, so OnFormClosing lets this second close
                    // go through.
                    this.Close();
                }
                else
                {
                    // Earlier mapping results no longer belong to the newly parsed data, so their
                    // error count is cleared.
                    this.m_importManMeas.numErrorsAfterMapping = 0;
                    this.m_dataTableImportData = (DataTable) e.Result;

                    // The parser marks each row in column 0 with "Error" or "OK"; this turns the
                    // first into the localized too-few-columns text and the second into an empty
                    // string.
                    for (var i = 0; i < this.m_dataTableImportData.Rows.Count; i++)
                    {
                        if ((string) this.m_dataTableImportData.Rows[i][0] == "Error")
                        {
                            this.m_dataTableImportData.Rows[i][0] = AppStrings.msgGeneralFewColumns;
                        }
                        else if ((string) this.m_dataTableImportData.Rows[i][0] == "OK")
                        {
                            this.m_dataTableImportData.Rows[i][0] = "";
                        }
                    }

                    // Rebinding is needed because the completed parse produced a new DataTable
                    // object.
                    this.dataGridViewPreviewData.DataSource = this.m_dataTableImportData;
                    this.dataGridViewPreviewData.Columns["message"].Visible = true;
                    this.dataGridViewPreviewData.Columns["message"].HeaderText = AppStrings.msgGeneralStatusMessage;

                    // Set column width.
                    var dataGridViewWidth = this.dataGridViewPreviewData.Width - 3;
                    this.dataGridViewPreviewData.Columns["status"].Width = (int) (dataGridViewWidth * 0.08);
                    this.dataGridViewPreviewData.Columns["message"].Width = (int) (dataGridViewWidth * 0.15);

                    this.dataGridConvertedPreView.Visible = true;

                    // Offers the columns of the new table for mapping.
                    this.PopulateComboboxesForDataMapping();
                }

                return;
            }
            catch (Exception ex)
            {
                // Exceptions here are only logged; finally still restores the Idle state so the
                // controls are not left disabled.
                nLogger.Error(ex);
            }
            finally
            {
                this.SetAppState(AppStates.Idle);
            }
        }

        /// <summary>
        /// Handlers and flags must be set before RunWorkerAsync; without WorkerReportsProgress,
        /// ReportProgress throws, and without WorkerSupportsCancellation, CancelAsync throws.
        /// </summary>
        private void BackgroundWorkerReadAndParseFileSetup()
        {
            // Create a background worker thread that ReportsProgress &
            // SupportsCancellation, and hook up some event handlers.
            this._workerReadAndParseFile = new BackgroundWorker();
            this._workerReadAndParseFile.DoWork += this.BackgroundWorkerReadAndParseFile_DoWork;
            this._workerReadAndParseFile.RunWorkerCompleted += this.BackgroundWorkerReadAndParseFile_RunWorkerCompleted;
            this._workerReadAndParseFile.WorkerReportsProgress = true;
            this._workerReadAndParseFile.WorkerSupportsCancellation = true;
            this._workerReadAndParseFile.ProgressChanged += this.BackgroundWorkerReadAndParseFile_ProgressChanged;
        }

        private void BackgroundWorkerMapData_DoWork(object sender, DoWorkEventArgs e)
        {
            // Set correct culture for background thread.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(LanguageController.GetInstance().GetCurrentLanguage().Extension);

            var worker = sender as BackgroundWorker;
            // Uses m_columnMap and m_dateFormat as they are when the worker starts, so
            // GetDataMapping must have run beforehand.
            e.Result = this.m_importManMeas.MapImportDataToManualMeasurements(worker, this.m_dataTableImportData, this.m_columnMap, 
                this.checkBoxAddMonitoringPoint.Checked, this.m_dateFormat);
            // Same handling as the parse worker: a pending cancellation becomes e.Cancel, so the
            // completion handler closes the form.
            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
        }
     
        private void BackgroundWorkerMapData_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Same clamping as the parse worker's progress handler.
            this.toolStripProgressBar1.Value = Math.Min(e.ProgressPercentage, this.toolStripProgressBar1.Maximum);
        }

        private void BackgroundWorkerMapDataSetup()
        {
            // Create a background worker thread that ReportsProgress &
            // SupportsCancellation, and hook up some event handlers.
            this._workerMapData = new BackgroundWorker();
            this._workerMapData.DoWork += this.BackgroundWorkerMapData_DoWork;
            // Any earlier map worker is replaced, not reused.
            this._workerMapData.RunWorkerCompleted += this.BgWorkerMapData_RunWorkerCompleted;
            this._workerMapData.WorkerReportsProgress = true;
            this._workerMapData.WorkerSupportsCancellation = true;
            this._workerMapData.ProgressChanged += this.BackgroundWorkerMapData_ProgressChanged;
        }

        /// <summary>
        /// Binds the mapping result to the step 2 grid and sizes its columns; finally re-enables
        /// the controls ProcessMappingData disabled.
        /// </summary>
        private void BgWorkerMapData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (e.Error != null)
                {
                    MessageBox.Show(e.Error.Message,
                        $"{ResourceManagerWrapper.MessageBoxTitle} {AppStrings.appImportManualMeasurementErrParsing}");
                }
                else if (e.Cancelled)
                {
                    this.toolStripStatusLabel1.Text = $"{AppStrings.appImportManualMeasurementCancel}";
                    this.Close();
                }
                else
                {
                    // The grid's five designer columns bind to result columns by DataPropertyName;
                    // any other result columns are generated and added after them, from index 5.
                    this.m_dataTableManualMeasurements = (DataTable) e.Result;

                    this.dataGridConvertedPreView.DataSource = this.m_dataTableManualMeasurements;
                    this.dataGridConvertedPreView.Columns["message"].Visible = true;
                    this.dataGridConvertedPreView.Columns["status2"].Visible = true;

                    // Set column width.
                    var dataGridViewWidth = this.dataGridConvertedPreView.Width - 18;
                    this.dataGridConvertedPreView.Columns["status2"].Width = (int) (dataGridViewWidth * 0.07);
                    this.dataGridConvertedPreView.Columns["timestamp"].Width = (int) (dataGridViewWidth * 0.22);
                    this.dataGridConvertedPreView.Columns["location"].Width = (int) (dataGridViewWidth * 0.22);
                    this.dataGridConvertedPreView.Columns["value"].Width = (int) (dataGridViewWidth * 0.10);
                    this.dataGridConvertedPreView.Columns["message"].Width = (int) (dataGridViewWidth * 0.39);

                    // Set default width for columns 5-8.
                    for (var colNum = 5; colNum < this.dataGridConvertedPreView.ColumnCount; colNum++)
                    {
                        this.dataGridConvertedPreView.Columns[colNum].Width = (int) (dataGridViewWidth * 0.10);
                    }

                    // Hide depricated columns.
                    this.dataGridConvertedPreView.Columns[5].Visible = false;
                    this.dataGridConvertedPreView.Columns[6].Visible = false;
                    this.dataGridConvertedPreView.Columns[7].Visible = false;
                }

                return;
            }
            catch (Exception ex)
            {
                nLogger.Error(ex);
            }
            finally
            {
                this.SetAppState(AppStates.Idle);
                // SetAppState(Idle) does not touch the date combo box or the error check box, so
                // every control disabled in ProcessMappingData is re-enabled here.
                this.comboBoxTimeStamp.Enabled = true;
                this.comboBoxMeasurementValueSource.Enabled = true;
                this.comboBoxMonPointSource.Enabled = true;
                this.comboBoxDateFormat.Enabled = true;
                this.checkBoxDisplayErrors2.Enabled = true;    
            }
        }

        /// <summary>
        /// Gathers every validation message into one box; only the length unit is checked. The "--"
        /// row Load inserts has the value -1, so leaving it selected fails.
        /// </summary>
        private bool FormOk
        {
            get
            {
                var msg = string.Empty;
                if ((int) this.comboBoxLengthUnitSource.SelectedValue < 0)
                {
                    msg += $"{AppStrings.msgPressureUnitTypeNotSelected}\n";
                }

                if (msg == string.Empty)
                {
                    return true;
                }

                MessageBox.Show(msg, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return false;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            // Shutdown is not delayed while a worker runs.
            if (e.CloseReason == CloseReason.WindowsShutDown)
            {
                return;
            }

            // Closing is refused while a worker runs and cancellation is requested; the completion
            // handler then sees Cancelled and calls Close again, which succeeds because the worker
            // has stopped.
            if (this._workerReadAndParseFile != null && this._workerReadAndParseFile.IsBusy)
            {
                e.Cancel = true;
                this._workerReadAndParseFile.CancelAsync();
            }

            if (this._workerMapData != null && this._workerMapData.IsBusy)
            {
                e.Cancel = true;
                this._workerMapData.CancelAsync();
            }
        }

        private void ButtonBack_Click(object sender, EventArgs e)
        {
            // Back is enabled only in step 2, so this returns to step 1.
            this.m_Step--;
            this.UpdateForm();
        }

        private void ButtonFinish_Click(object sender, EventArgs e)
        {
            if (!this.FormOk)
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            // Disabled while saving so a second click cannot start another save.
            this.buttonBack.Enabled = false;
            this.buttonFinish.Enabled = false;
            // Defaults to Yes so a run with no mapping errors saves without a prompt; with errors
            // the prompt's default button is No.
            var res = DialogResult.Yes;
            if (this.m_importManMeas.numErrorsAfterMapping > 0)
            {
                res = MessageBox.Show($"{AppStrings.appImportManualMeasurementContinue}",
                    ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation,
                    MessageBoxDefaultButton.Button2);
            }

            if (res == DialogResult.Yes)
            {
                try
                {
                    // Returns the log text shown next; the unit is passed both as its id and as
                    // its displayed name.
                    var msg = this.m_importManMeas.SaveManualMeasurements(this.m_dataTableManualMeasurements, Convert.ToInt32(this.comboBoxLengthUnitSource.SelectedValue), 
                        this.comboBoxLengthUnitSource.Text, this.checkBoxAddMonitoringPoint.Checked);

                    var formShowLog = new FormShowLog($"{AppStrings.appImportManualMeasurementsLogTitle}", msg)
                    {
                        Owner = this
                    };
                    // A form shown with ShowDialog is not disposed on closing, hence the using
                    // block.
                    using (var frm = formShowLog)
                    {
                        frm.ShowDialog();
                    }

                    this.Close();
                }
                catch (Exception ex)
                {
                    // On failure the form stays open so the user can change settings and try
                    // again.
                    nLogger.Error(ex);
                    MessageBox.Show(ex.Message, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }

            // Restored in every case, including when the user declined to continue.
            Cursor.Current = Cursors.Default;
            this.buttonBack.Enabled = true;
            this.buttonFinish.Enabled = true;
        }

        private void ButtonNext_Click(object sender, EventArgs e)
        {
            // The step 2 panel is shown first; the mapping then runs with the m_columnMap that
            // PopulateComboboxesForDataMapping filled.
            this.m_Step++;
            this.UpdateForm();
            this.BackgroundWorkerMapDataSetup();
            this.SetAppState(AppStates.MappingData);
            this.ProcessMappingData();
        }

        private void CheckBoxAddMonitoringPoint_CheckedChanged(object sender, EventArgs e)
        {
            this.GetDataMapping();
            this.ProcessMappingData();
            this.dataGridConvertedPreView.DataSource = this.m_dataTableManualMeasurements;
        }

        /// <summary>
        /// The wired handler for the monitoring-point box; the flag is read by the mapping worker
        /// and again when saving.
        /// </summary>
        private void CheckBoxAddMonitoringPoint_CheckedChanged_1(object sender, EventArgs e)
        {
            this.GetDataMapping();
            this.ProcessMappingData();
            this.dataGridConvertedPreView.DataSource = this.m_dataTableManualMeasurements;
        }

        private void CheckBoxDisplayErrors1_CheckedChanged(object sender, EventArgs e)
        {
            this.SetRowFilterError1();
        }

        private void CheckBoxDisplayErrors2_CheckedChanged(object sender, EventArgs e)
        {
            this.SetRowFilterError2();
        }

        private void CheckBoxFirstRowContainsHeader_CheckedChanged(object sender, EventArgs e)
        {
            // GetImportSettings, called by ProcessReadAndParseData, reads the same check box
            // again.
            this.m_includesHeader = this.checkBoxFirstRowContainsHeader.Checked;
            this.ProcessReadAndParseData();
        }

        private void ComboBoxDateFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Relies on the item order matching DateFormat, as noted for m_dateFormat.
            this.m_dateFormat = (DateFormat)this.comboBoxDateFormat.SelectedIndex;
            this.GetDataMapping();
            this.ProcessMappingData();
            this.dataGridConvertedPreView.DataSource = this.m_dataTableManualMeasurements;
            // Only has an effect if the box was ticked; its handler then clears the error-only
            // filter.
            this.checkBoxDisplayErrors2.Checked = false;
        }

        private void FormImportManualMeasurements_Load(object sender, EventArgs e)
        {
            // Copied so the placeholder row below does not change the unit controller's own table.
            var lengthUnitTbl = this.applicationUnitController.LengthUnits.AllUnits.Copy();
            var row = lengthUnitTbl.NewRow();
            // The "--" row with value -1 sits at index 0; FormOk rejects it.
            row[this.applicationUnitController.LengthUnits.DisplayMemberInDataTable] = "--";
            row[this.applicationUnitController.LengthUnits.ValueMemberInDataTable] = -1;
            lengthUnitTbl.Rows.InsertAt(row, 0);

            this.comboBoxLengthUnitSource.DataSource = lengthUnitTbl;
            this.comboBoxLengthUnitSource.DisplayMember = this.applicationUnitController.LengthUnits.DisplayMemberInDataTable; // "GuiName";
            this.comboBoxLengthUnitSource.ValueMember = this.applicationUnitController.LengthUnits.ValueMemberInDataTable; // "UnitID";
            this.comboBoxLengthUnitSource.SelectedValue = this.applicationUnitController.CurrentApplicationUnits.LengthUnit.UnitID;
            // Applied after SelectedValue, so the placeholder ends up selected; GetLengthUnit or
            // the user must pick a real unit before Finish.
            this.comboBoxLengthUnitSource.SelectedIndex = 0;

            // Unsubscribe CheckedChanged to avoid executing ProcessReadAndParseData at form load.
            this.checkBoxDelimiterComma.CheckedChanged -= this.CheckBoxDelimiterComma_CheckedChanged;
            this.checkBoxDelimiterSemiColon.CheckedChanged -= this.CheckBoxDelimiterSemiColon_CheckedChanged;

            // Set delimiter start value depending on Windows settings.            
            switch (CultureInfo.CurrentCulture.TextInfo.ListSeparator)
            {
                case ",":
                    this.checkBoxDelimiterComma.Checked = true;
                    break;
                case ";":
                    this.checkBoxDelimiterSemiColon.Checked = true;
                    break;
            }

            // Subscribe CheckedChanged.
            this.checkBoxDelimiterComma.CheckedChanged += this.CheckBoxDelimiterComma_CheckedChanged;
            this.checkBoxDelimiterSemiColon.CheckedChanged += this.CheckBoxDelimiterSemiColon_CheckedChanged;

            this.InitDataGridViewImportData();
            this.InitDataGridViewManualMeasurementData();

            this.buttonBack.Enabled = false;
            // A missing file closes the wizard without a message.
            if (File.Exists(this.m_csvFilename))
            {
                Cursor.Current = Cursors.WaitCursor;
                this.UpdateForm();

                // Load measurements from csv file.
                var fileInfo = new FileInfo(this.m_csvFilename);

                // The worker reads the settings fields, so they must be filled before it starts.
                this.GetImportSettings();
                try
                {
                    this.BackgroundWorkerReadAndParseFileSetup();
                    this.SetAppState(AppStates.ReadAndParseData);
                    // Returns at once; BackgroundWorkerReadAndParseFile_RunWorkerCompleted fills
                    // the preview and the mapping boxes.
                    this._workerReadAndParseFile.RunWorkerAsync();
                }
                catch
                {
                    // Restores the controls before passing the exception on.
                    this.SetAppState(AppStates.Idle);
                    throw;
                }
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// Each of the three combo boxes needs a selection; a null SelectedItem throws
        /// NullReferenceException.
        /// </summary>
        private void GetDataMapping()
        {
            this.m_columnMap[0] = this.comboBoxMonPointSource.SelectedItem.ToString();
            this.m_columnMap[1] = this.comboBoxTimeStamp.SelectedItem.ToString();
            this.m_columnMap[2] = this.comboBoxMeasurementValueSource.SelectedItem.ToString();
        }

        /// <summary>
        /// Reads every step 1 setting into fields; ProcessReadAndParseData calls it before each
        /// parse so the worker sees the latest values.
        /// </summary>
        private void GetImportSettings()
        {
            var dl = new List<string>();
            if (this.checkBoxDelimeterTab.Checked)
            {
                dl.Add("\t");
            }

            if (this.checkBoxDelimiterComma.Checked)
            {
                dl.Add(",");
            }

            if (this.checkBoxDelimiterSemiColon.Checked)
            {
                dl.Add(";");
            }
            // "Other" counts only with non-empty text; the whole text is used as a single
            // delimiter.
            if (this.checkBoxDelimiterOther.Checked && this.textBoxDelimiterOther.Text != string.Empty)
            {
                dl.Add(this.textBoxDelimiterOther.Text);
            }

            this.m_delimiters = dl.ToArray();
            this.m_includesHeader = this.checkBoxFirstRowContainsHeader.Checked;
            this.m_dataEnclosedInQuotes = this.checkBoxFieldsEnclosedInQuotes.Checked;
            // NumericUpDown.Value is a decimal; the cast drops nothing because the control shows
            // whole numbers by default.
            this.m_startImportAtRow = (int) this.numericStartImportAtRow.Value;
        }

        /// <summary>
        /// Guesses the length unit from the chosen value column's name, unless that name starts
        /// with "&lt;". It first falls back to the application's current unit, then looks for a
        /// unit name contained in the column name.
        /// </summary>
        private void GetLengthUnit()
        {
            if (this.comboBoxMeasurementValueSource.SelectedItem.ToString().Substring(0, 1) != "<")
            {
                this.comboBoxLengthUnitSource.Text = this.applicationUnitController.CurrentApplicationUnits.LengthUnit.GuiName.ToString();
                var unitNames = new List<string>();
                foreach (var item in this.comboBoxLengthUnitSource.Items)
                {
                    var rowView = item as DataRowView;
                    // Reads the field at index 4 of each row of the unit table as the unit's name.
                    unitNames.Add(rowView[4].ToString());
                }

                // Longest names are tried first so a longer name wins over a shorter one it
                // contains: for a column "Level (cm)" and units "m" and "cm", "cm" is tried first
                // and matches.
                foreach (var name in unitNames.OrderByDescending((s) => s.Length))
                {
                    if (this.comboBoxMeasurementValueSource.SelectedItem.ToString().Contains(name))
                    {
                        // On a DropDownList combo box, setting Text selects the item with that
                        // exact text.
                        this.comboBoxLengthUnitSource.Text = name;
                        break;
                    }
                }
            }
        }

        private void InitDataGridViewImportData()
        {
            // Binds the initial empty table; each finished parse rebinds a new one.
            this.dataGridViewPreviewData.DataSource = this.m_dataTableImportData;
            this.dataGridViewPreviewData.AlternatingRowsDefaultCellStyle.BackColor = Color.LightBlue;
            this.dataGridViewPreviewData.AllowUserToAddRows = false;
            this.dataGridViewPreviewData.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewPreviewData.RowHeadersVisible = false;
            this.dataGridViewPreviewData.AllowUserToResizeColumns = false;
        }

        private void InitDataGridViewManualMeasurementData()
        {
            // Column names match the DataPropertyName of the grid's designer columns, so they bind
            // to those instead of adding new ones.
            this.m_dataTableManualMeasurements.Columns.Add("status", typeof(Image));
            this.m_dataTableManualMeasurements.Columns.Add("message", typeof(string));
            this.m_dataTableManualMeasurements.Columns.Add("location", typeof(string));
            this.m_dataTableManualMeasurements.Columns.Add("timestamp", typeof(DateTime));
            this.m_dataTableManualMeasurements.Columns.Add("value", typeof(decimal));

            this.dataGridConvertedPreView.DataSource = this.m_dataTableManualMeasurements;
            this.dataGridConvertedPreView.AlternatingRowsDefaultCellStyle.BackColor = Color.LightBlue;
            this.dataGridConvertedPreView.AllowUserToAddRows = false;
            this.dataGridConvertedPreView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridConvertedPreView.RowHeadersVisible = false;
            foreach (DataGridViewColumn column in this.dataGridConvertedPreView.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            this.dataGridConvertedPreView.Columns["message"].Visible = true;

            try
            {
                var dtf = CultureInfo.CurrentCulture.DateTimeFormat;
                // Uses a fixed position in the culture's pattern list; if the list is shorter, the
                // exception is swallowed and the column keeps its default format.
                this.dataGridConvertedPreView.Columns["timestamp"].DefaultCellStyle.Format = dtf.GetAllDateTimePatterns()[35];
            }
            catch
            {
            }
        }

        private void NumericStartImportAtRow_KeyUp(object sender, KeyEventArgs e)
        {
            // Also re-parses on each key release, besides ValueChanged; a second trigger may find
            // the worker busy, which ProcessReadAndParseData retries.
            this.ProcessReadAndParseData();
        }

        /// <summary>
        /// Refills the three mapping combo boxes from the parsed columns and sets default choices,
        /// the length unit and the date format.
        /// </summary>
        private void PopulateComboboxesForDataMapping()
        {
            // Stop events.
            this.comboBoxTimeStamp.SelectedIndexChanged -= this.ComboBoxValue_SelectedIndexChanged;
            this.comboBoxMeasurementValueSource.SelectedIndexChanged -= this.ComboBoxValue_SelectedIndexChanged;
            // The designer wires only the other two boxes, so comboBoxMonPointSource gets this
            // handler for the first time when it is re-added below.
            this.comboBoxMonPointSource.SelectedIndexChanged -= this.ComboBoxValue_SelectedIndexChanged;

            // Get number of colums
            var colNum = this.m_dataTableImportData.Columns.Count - 3;

            // Populate comboboxes.
            this.comboBoxTimeStamp.Items.Clear();
            this.comboBoxMeasurementValueSource.Items.Clear();
            this.comboBoxMonPointSource.Items.Clear();
            for (var i = 2; i < this.m_dataTableImportData.Columns.Count; i++)
            {
                var col = this.m_dataTableImportData.Columns[i];
                this.comboBoxMonPointSource.Items.Add(col.ColumnName.ToString());
                this.comboBoxTimeStamp.Items.Add(col.ColumnName.ToString());
                this.comboBoxMeasurementValueSource.Items.Add(col.ColumnName.ToString());
            }

            // Clamps default selections to existing items: with 4 table columns there are 2 items,
            // so colNum is 1 and the picks are 0, 1 and 1; with 5 or more they are 0, 1 and 2.
            this.comboBoxMonPointSource.SelectedIndex = Math.Min(0, colNum);
            this.comboBoxTimeStamp.SelectedIndex = Math.Min(1, colNum);
            this.comboBoxMeasurementValueSource.SelectedIndex = Math.Min(2, colNum);

            // Fills m_columnMap, which ButtonNext_Click relies on.
            this.GetDataMapping();

            // Start events.
            this.comboBoxTimeStamp.SelectedIndexChanged += this.ComboBoxValue_SelectedIndexChanged;
            this.comboBoxMeasurementValueSource.SelectedIndexChanged += this.ComboBoxValue_SelectedIndexChanged;
            this.comboBoxMonPointSource.SelectedIndexChanged += this.ComboBoxValue_SelectedIndexChanged;

            // auto fill
            this.GetLengthUnit();

            var dtinfo = CultureInfo.CurrentCulture.DateTimeFormat;
            var s = dtinfo.ShortDatePattern.ToString();
            var sep = dtinfo.DateSeparator.ToString();
            var output = s.Split(new string[] { sep }, StringSplitOptions.None);
            // Takes the first letter of each part of the short date pattern: "dd/MM/yyyy" with "/"
            // gives "d-M-y", upper-cased to "D-M-Y". The pattern needs at least three parts, or
            // output[2] throws.
            s = output[0].Substring(0, 1) + "-" + output[1].Substring(0, 1) + "-" + output[2].Substring(0, 1); 
            // On this DropDownList box the text selects a matching item if one exists.
            this.comboBoxDateFormat.Text = s.ToUpper();
        }

        /// <summary>
        /// Starts the map worker, disabling the mapping controls until its completion handler
        /// re-enables them. Calling RunWorkerAsync while it runs throws InvalidOperationException,
        /// which these disabled controls help prevent.
        /// </summary>
        private void ProcessMappingData()
        {
            try
            {
                this.comboBoxTimeStamp.Enabled = false;
                this.comboBoxMeasurementValueSource.Enabled = false;
                this.comboBoxMonPointSource.Enabled = false;
                this.comboBoxDateFormat.Enabled = false;
                this.checkBoxDisplayErrors2.Enabled = false;
                this.SetAppState(AppStates.MappingData);
                this._workerMapData.RunWorkerAsync();
            }
            catch (Exception)
            {
                this.SetAppState(AppStates.Idle);
                throw;
            }
        }

        private void ProcessReadAndParseData()
        {
            try
            {
                // Every attempt is counted. RunWorkerAsync throws InvalidOperationException while
                // the previous parse is still running, so the call waits 2 s and tries again. The
                // sixth failed attempt gives up and reports the error, so the wait is at most 5 × 2 s = 10 s.
                trycount++;
                this.SetAppState(AppStates.ReadAndParseData);
                // Settings are read again on every attempt, so a retry uses the latest check box
                // states.
                this.GetImportSettings();
                this._workerReadAndParseFile.RunWorkerAsync();
                // Reached only when the worker has started.
                trycount = 0;
            }
            catch (System.InvalidOperationException e)
            {
                if (trycount > 5)
                {
                    trycount = 0;
                    nLogger.Error(e);
                    MessageBox.Show(e.Message, ResourceManagerWrapper.MessageBoxTitle);
                    return;
                }
                Thread.Sleep(2000);
                ProcessReadAndParseData();
            }
            catch
            {
                // Any other exception restores the controls and is passed on.
                this.SetAppState(AppStates.Idle);
                throw;
            }
        }

        /// <summary>
        /// States of the background work, used by SetAppState to switch controls and the status
        /// strip.
        /// </summary>
        private enum AppStates
        {
            Idle,
            ReadAndParseData,
            MappingData
        }


        private void SetAppState(AppStates newState)
        {
            switch (newState)
            {
                case AppStates.Idle:
                    this.SetFileReadWidgetsVisible(true);
                    this.statusStrip1.Visible = true;
                    this.toolStripProgressBar1.Visible = false;
                    this.toolStripStatusLabel1.Visible = false;
                    Cursor.Current = Cursors.Default;
                    // Runs after SetFileReadWidgetsVisible(true), so the step-specific button
                    // states override the blanket enabling.
                    this.UpdateForm();
                    break;

                case AppStates.ReadAndParseData:
                    this.SetFileReadWidgetsVisible(false);
                    this.statusStrip1.Visible = true;
                    this.toolStripProgressBar1.Visible = true;
                    this.toolStripStatusLabel1.Visible = true;
                    this.toolStripStatusLabel1.Text = $"{AppStrings.appImportManualMeasurementParsing}";
                    this.toolStripProgressBar1.Value = 0;
                    Cursor.Current = Cursors.WaitCursor;
                    break;

                case AppStates.MappingData:
                    // Unlike ReadAndParseData, this leaves the status strip's visibility as it is.
                    this.SetFileReadWidgetsVisible(false);
                    this.toolStripProgressBar1.Visible = true;
                    this.toolStripStatusLabel1.Visible = true;
                    this.toolStripStatusLabel1.Text = $"{AppStrings.appImportManualMeasurementMapping}";
                    this.toolStripProgressBar1.Value = 0;
                    Cursor.Current = Cursors.WaitCursor;
                    break;
            }

            // Pumps the message queue so the changes are painted at once; pending input events can
            // also run here.
            Application.DoEvents();
        }

        /// <summary>
        /// Enables or disables the controls that must not change during background work; the
        /// warning image is hidden either way.
        /// </summary>
        private void SetFileReadWidgetsVisible(bool on)
        {
            this.buttonBack.Enabled = on;
            this.buttonNext.Enabled = on;
            this.buttonFinish.Enabled = on;
            this.toolStripStatusWarningImage.Visible = false;
            this.comboBoxLengthUnitSource.Enabled = on;
            this.comboBoxTimeStamp.Enabled = on;
            this.comboBoxMeasurementValueSource.Enabled = on;
            this.comboBoxMonPointSource.Enabled = on;
            this.checkBoxDelimeterTab.Enabled = on;
            this.checkBoxDelimiterComma.Enabled = on;
            this.checkBoxDelimiterSemiColon.Enabled = on;
            this.checkBoxDelimiterOther.Enabled = on;
            this.textBoxDelimiterOther.Enabled = on;
            this.checkBoxFirstRowContainsHeader.Enabled = on;
            this.checkBoxFieldsEnclosedInQuotes.Enabled = on;
            this.numericStartImportAtRow.Enabled = on;
        }

        private void SetRowFilterError1()
        {
            // The grid shows the table's DefaultView, so the filter keeps only rows whose message
            // column is not empty; an empty filter shows all. It applies to the current table
            // object only.
            this.m_dataTableImportData.DefaultView.RowFilter = this.checkBoxDisplayErrors1.Checked ? "message <> ''" : string.Empty;
        }

        private void SetRowFilterError2()
        {
            // Same filter as SetRowFilterError1, on the mapping result table.
            this.m_dataTableManualMeasurements.DefaultView.RowFilter = this.checkBoxDisplayErrors2.Checked ? "message <> ''" : string.Empty;
        }

        private void UpdateForm()
        {
            // The saved title is used as a format string, with the step number and the localized
            // title as its two arguments.
            this.Text = string.Format(this.m_FormTitle, this.m_Step.ToString(), $"{AppStrings.appImportManualMeasurementsTitle}");

            switch (this.m_Step)
            {
                case 1:
                    this.panelStep1.Visible = true;
                    this.panelStep2.Visible = false;
                    this.buttonBack.Enabled = false;
                    this.buttonNext.Enabled = true;
                    this.buttonFinish.Enabled = false;
                    // The caption is a format string filled with the parser's error count.
                    this.checkBoxDisplayErrors1.Text = string.Format($"{AppStrings.appDisplayErrors}",
                        this.m_importManMeas.numErrorsAfterParsing);
                    break;

                case 2:
                    this.buttonBack.Enabled = true;
                    this.buttonNext.Enabled = false;
                    this.buttonFinish.Enabled = true;
                    this.panelStep1.Visible = false;
                    this.panelStep2.Visible = true;
                    this.dataGridConvertedPreView.Columns["message"].Visible = true;
                    // Shows the mapping error count in the same way.
                    this.checkBoxDisplayErrors2.Text = string.Format($"{AppStrings.appDisplayErrors}",
                        this.m_importManMeas.numErrorsAfterMapping);
                    break;
            }
        }

        private void CheckBoxDelimeterTab_CheckedChanged(object sender, EventArgs e)
        {
            // Each delimiter change re-parses the whole file with freshly read settings.
            this.ProcessReadAndParseData();
        }

        private void CheckBoxDelimiterComma_CheckedChanged(object sender, EventArgs e)
        {
            this.ProcessReadAndParseData();
        }

        private void CheckBoxDelimiterOther_CheckedChanged(object sender, EventArgs e)
        {
            this.ProcessReadAndParseData();
        }

        private void CheckBoxDelimiterSemiColon_CheckedChanged(object sender, EventArgs e)
        {
            this.ProcessReadAndParseData();
        }

        private void CheckBoxFieldsEnclosedInQuotes_CheckedChanged(object sender, EventArgs e)
        {
            // Quote handling is also applied by a full re-parse.
            this.ProcessReadAndParseData();
        }

        private void ComboBoxValue_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The unit guess runs first so it follows the newly chosen value column before the
            // mapping restarts.
            this.GetLengthUnit();
            this.GetDataMapping();
            this.ProcessMappingData();
            this.dataGridConvertedPreView.DataSource = this.m_dataTableManualMeasurements;
        }

        private void DataGridConvertedPreView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {

            if (e.Value != null)
            {
                _ = this.dataGridConvertedPreView.Rows[e.RowIndex].Cells[e.ColumnIndex];
            }

        }
        private void NumericStartImportAtRow_ValueChanged(object sender, EventArgs e)
        {
            // Fires for arrow clicks and committed edits; both start a re-parse.
            this.ProcessReadAndParseData();
        }

        private void TextBoxDelimiterOther_TextChanged(object sender, EventArgs e)
        {
            // Empty text does nothing. Otherwise it re-parses directly or, when "Other" is
            // unticked, ticks it, whose CheckedChanged handler starts the parse, so each edit
            // causes one parse.
            if (this.textBoxDelimiterOther.Text != string.Empty)
            {
                if (this.checkBoxDelimiterOther.Checked)
                {
                    this.ProcessReadAndParseData();
                }
                else
                {
                    this.checkBoxDelimiterOther.Checked = true;
                }
            }
        }
    }
}
