/*
 * Lets the user choose a barometric compensation method (none, or top of casing or vertical
 * reference datum, each by cable length or manual measurement) and then compensates the selected
 * data series with it. Load restores the saved choice, and Method_CheckedChanged and the two combo
 * handlers keep the enabled combo box and the diagram pictures in step with it. The Compensate
 * click builds a BarometerCompensationController and checks the selection, then runs the series
 * loop on a thread-pool thread while Progress<T> updates the status strip. The controller's
 * stopwatch doubles as the running flag that FormClosing reads to turn a close request into
 * cancellation. The click handler always ends by closing the form, in most cases after showing the
 * log.
 */
using DiverOffice.BL;
using DiverOffice.Gui.Controls;
using DiverOffice.Gui.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using static DiverOffice.BL.AppStrings;
using static DiverOffice.BL.BarometricCompensationMethod;

namespace DiverOffice.Gui
{
    /// <summary>
    /// Modal dialog that is closed at the end of every Compensate click, so each instance runs at
    /// most one compensation.
    /// </summary>
    public class FormBarometricCompensation : Form
    {
        /// <summary>
        /// Ids of the series to compensate, in the order they are processed and logged.
        /// </summary>
        private readonly IList<int> m_dataSeriesIds;
        /// <summary>
        /// Created anew on each Compensate click; it is null until then, which FormClosing relies
        /// on.
        /// </summary>
        private BarometerCompensationController m_barometerCompensationController;
        /// <summary>
        /// Non-null only while a run is in progress. It is created before the stopwatch starts and
        /// set to null after the stopwatch stops, so FormClosing never calls Cancel on null.
        /// </summary>
        private CancellationTokenSource m_cancellationTokenSource;
        /// <summary>
        /// Starts at -1 so that, when no series was finished, the finally block logs every id from
        /// index 0 as cancelled. Example: 3 ids and none finished give indexes 0, 1 and 2.
        /// </summary>
        private int m_indexOfLastProcessedDataSeries = -1;

        private IContainer components;
        private RadioButton radioButtonNone;
        private Panel panelButtons;
        private Button buttonCancel;
        private Button buttonCompensate;
        private Label labelNone;
        private Label labelTOC;
        private RadioButton radioButtonTopOfCasing;
        private RadioButton radioButtonVerticalReferenceDatum;
        private ComboBox comboBoxVerticalReferenceDatum;
        private ComboBox comboBoxTopOfCasing;
        private GroupBox groupBoxNone;
        private GroupBox groupBoxVerticalReferenceDatum;
        private GroupBox groupBoxTopOfCasing;
        private Label labelREF;
        private PictureBox pictureBoxNone;
        private Label labelVRDRadio;
        private PictureBox pictureBoxVRDCL;
        private Label labelToCRadio;
        private PictureBox pictureBoxToCMM;
        private Label labelVRDDiverPositionFrom;
        private Label labelToCDiverPositionFrom;
        private Button buttonHelp;
        private Panel panelOptions;
        private TableLayoutPanel tableLayoutPanel1;
        private StatusStrip statusStrip1;
        private ToolStripProgressBar toolStripProgressBar;
        private ToolStripStatusLabel toolStripStatusLabel;
        private VerticalLabel verticalLabel1;
        private PictureBox pictureBoxVRDMM;
        private PictureBox pictureBoxToCCL;

        #region public methods

        /// <summary>
        /// The ids are only stored here; nothing is validated until Compensate is clicked.
        /// </summary>
        public FormBarometricCompensation(IList<int> dataSeriesIds)
        {
            InitializeComponent();
            m_dataSeriesIds = dataSeriesIds;
        }

        #endregion

        #region handlers

        public async void ButttonCompensate_Click(object sender, EventArgs e)
        {
            // The method is read from the radio buttons and combo boxes at click time, so later
            // changes to the form have no effect on the run.
            m_barometerCompensationController = new BarometerCompensationController()
            {
                BaroCompensationMethod = GetBaroCompType()
            };
            // The choice is stored before the run starts, so Load restores it next time even if
            // the run is cancelled or fails.
            Settings.Default.BaroCompOption = m_barometerCompensationController.BaroCompensationMethod;
            // Stays Yes unless the user answers No to the failure question, which is the only case
            // that skips logging in the finally block.
            DialogResult userQuestionResult = DialogResult.Yes;
            try
            {
                // The same DataController is passed into the background loop and disposed only
                // after the await completes.
                using (DataController dataController = DataController.GetInstance())
                {
                    // The check for an empty selection runs first, so the recompensation question
                    // is asked only when there are series.
                    if (AtLeastOneDataSeries() && RecompensateCompensatedDataSeries(m_barometerCompensationController))
                    {
                        // Progress<T> captures the UI synchronization context here, so
                        // ReportCompensationProgress runs on the UI thread even though reports
                        // come from Task.Run.
                        Progress<TaskProgressReport> taskProgressReport = new Progress<TaskProgressReport>(ReportCompensationProgress);
                        m_cancellationTokenSource = new CancellationTokenSource();
                        EnableBaroCompButtons(false);
                        // The progress bar is shown only for more than one series; a single series
                        // shows just the status text.
                        toolStripProgressBar.Visible = m_dataSeriesIds.Count > 1;
                        m_barometerCompensationController.StopwatchBaroComp.Start();
                        // Awaiting keeps the UI thread free, so the form can still receive a close
                        // request that FormClosing turns into cancellation.
                        if (await ValidateAndCompensateDataSeries(dataController, taskProgressReport, m_cancellationTokenSource.Token))
                        {
                            // Success returns here, but the finally block still runs: it logs any
                            // unreached series, shows the log and closes the form.
                            DialogResult = DialogResult.OK;
                            return;
                        }
                        userQuestionResult = MessageBox.Show(appMsgDoCompensationFailed, ResourceManagerWrapper.MessageBoxTitle,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        // Answering Yes to the failure question leaves userQuestionResult as Yes,
                        // so the log is still shown.
                        DialogResult = DialogResult.No;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // The status strip is hidden again here as well as in the finally block.
                DialogResult = DialogResult.Cancel;
                statusStrip1.Visible = false;
            }
            catch (CustomBLException blException)
            {
                // After either error message the finally block still logs the remaining series and
                // closes the form.
                ResourceManagerWrapper.ShowBLCustomError(blException.Message, blException);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.ToString(), ex);
            }
            finally
            {
                // This must come before Close below, or FormClosing would cancel that close again.
                m_barometerCompensationController.StopwatchBaroComp.Stop();
                // Cleared after the stopwatch stops, so a close arriving now takes the non-running
                // path in FormClosing.
                m_cancellationTokenSource = null;
                statusStrip1.Visible = false;
                Cursor = Cursors.Default;
                // userQuestionResult is No only when the user declined the failure message box. In
                // every other case, including success, cancellation and errors, the remaining
                // series are logged and the log is shown.
                if (userQuestionResult != DialogResult.No)
                {
                    // Series after the last one handled are recorded as cancelled. Example: with 5
                    // ids and last index 2, ids at 3 and 4 are added. When every series was
                    // handled, the loop does not run.
                    for (int indexOfUnpocessedDataSeries = m_indexOfLastProcessedDataSeries + 1;
                        indexOfUnpocessedDataSeries < m_dataSeriesIds.Count;
                        indexOfUnpocessedDataSeries++)
                    {
                        // If the selection was empty or recompensation was declined, the index is
                        // still -1 and every selected id is recorded as cancelled here.
                        using (DataController dataController = DataController.GetInstance())
                        {
                            // Each series that was not reached is loaded with its own
                            // DataController instance.
                            m_barometerCompensationController.InvalidDataSeriesList.Add(
                                dataController.GetDataSeriesWithoutDataPoints(m_dataSeriesIds[indexOfUnpocessedDataSeries]), appMsgOperationCancelled);
                        }
                    }
                    // Not reached when the user answered No to the failure question; in that case
                    // the form closes with no log.
                    ShowBaroCompLog();
                }
                // The controller is disposed before closing. The stopwatch was stopped above, so
                // FormClosing no longer vetoes the close.
                m_barometerCompensationController.Dispose();
                Close();
            }
        }

        /// <summary>
        /// Returns false for an empty list and tells the user to select series; the caller then
        /// skips the run.
        /// </summary>
        private bool AtLeastOneDataSeries()
        {
            bool isOk = true;
            if (m_dataSeriesIds.Count <= 0)
            {
                MessageBox.Show(appMsgRemindUserToSelectDataSeries, ResourceManagerWrapper.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                isOk = false;
            }
            return isOk;
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            // During a run FormClosing vetoes this close and requests cancellation instead.
            Close();
        }

        private void ButtonHelp_Click(object sender, EventArgs e)
        {
            // The wait cursor covers the time the help viewer takes to open and is reset in
            // finally even when opening fails.
            Cursor = Cursors.WaitCursor;
            try
            {
                HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.73.html");
            }
            catch (Exception ex)
            {
                // A failure to open help is reported as a missing help file, whatever the
                // exception was.
                ResourceManagerWrapper.ShowBLCustomError(appMsgHelpFileNotFound, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void ComboBoxTopOfCasing_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared selection (-1, set when the option is deselected) falls back to showing
            // the cable-length picture.
            pictureBoxToCCL.Visible = comboBoxTopOfCasing.SelectedIndex == 0;
            pictureBoxToCMM.Visible = comboBoxTopOfCasing.SelectedIndex == 1;
            if (!pictureBoxToCCL.Visible && !pictureBoxToCMM.Visible)
            {
                pictureBoxToCCL.Visible = true;
            }
        }

        private void ComboBoxVerticalReferenceDatum_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared selection (-1) falls back to showing the cable-length picture.
            pictureBoxVRDCL.Visible = comboBoxVerticalReferenceDatum.SelectedIndex == 0;
            pictureBoxVRDMM.Visible = comboBoxVerticalReferenceDatum.SelectedIndex == 1;
            if (!pictureBoxVRDCL.Visible && !pictureBoxVRDMM.Visible)
            {
                pictureBoxVRDCL.Visible = true;
            }
        }

        private string ConstructProgressMessage(DataSeries dataSeries)
        {
            // Builds the text after the status prefix, for example ": Well A : start -- end",
            // using the default string form of both times.
            return ": " + dataSeries.LocationInformation.Name + " : " + dataSeries.Settings.StartTime.ToString()
                + " -- " + dataSeries.Settings.EndTime.ToString();
        }

        /// <summary>
        /// Compensates every selected series on a thread-pool thread, in list order. Returns
        /// whether any series ended up compensated.
        /// </summary>
        private async Task<bool> ValidateAndCompensateDataSeries(DataController dataController,
            IProgress<TaskProgressReport> progress, CancellationToken cancellationToken)
        {
            // One report object is reused for every progress report of the run.
            TaskProgressReport taskProgressReport = new TaskProgressReport();
            LocationController locationController = LocationController.GetInstance();
            // The token passed to Task.Run also lets the task be cancelled before it starts;
            // awaiting it then throws an OperationCanceledException-derived exception.
            await Task.Run(() =>
            {
                for (int index = 0; index < m_dataSeriesIds.Count; index++)
                {
                    // A cancellation requested from FormClosing surfaces here as an
                    // OperationCanceledException. It propagates through the await to the
                    // OperationCanceledException handler.
                    cancellationToken.ThrowIfCancellationRequested();
                    // A cancellation is checked only between series, so a series already being
                    // compensated always finishes first.
                    DataSeries dataSeries = dataController.GetDataSeriesWithoutDataPoints(m_dataSeriesIds[index]);
                    // The percentage is reported before each series is compensated, so it counts
                    // the series being started. Integer division: with 3 series, index 0 gives 33,
                    // 1 gives 66 and 2 gives 100.
                    taskProgressReport.Percentage = (index + 1) * 100 / m_dataSeriesIds.Count;
                    taskProgressReport.Message = appCompensating + ConstructProgressMessage(dataSeries);
                    progress.Report(taskProgressReport);
                    dataSeries = m_barometerCompensationController.ValidateAndCompensateDataSeries(
                        dataSeries, locationController, dataController);
                    // This is updated only after a series returns from compensation, so it marks
                    // where the finally block starts logging cancellations.
                    m_indexOfLastProcessedDataSeries = index;
                }
                // The final report clears the status text; its 100 duplicates the last loop report
                // when the list is not empty.
                taskProgressReport.Percentage = 100;
                taskProgressReport.Message = "";
                progress.Report(taskProgressReport);
            }, cancellationToken);
            // The run counts as successful if at least one series was compensated, not only when
            // all were.
            return m_barometerCompensationController.BaroCompDoneDataSeriesList.Count > 0;
        }

        /// <summary>
        /// Makes the form to respond after the compensate was started or terminated.
        /// </summary>
        /// <param name="enabled"></param>
        private void EnableBaroCompButtons(bool enabled)
        {
            // True restores the idle look; false shows the status strip and the wait cursor and
            // disables Compensate so a second run cannot start.
            if (enabled)
            {
                Cursor = Cursors.Default;
                statusStrip1.Visible = false;
            }
            else
            {
                statusStrip1.Visible = true;
                Cursor = Cursors.WaitCursor;
            }
            buttonCompensate.Enabled = enabled;
        }

        /// <summary>
        /// Item order is relied on elsewhere: index 0 is cable length and index 1 is manual
        /// measurement. Load, GetBaroCompType and the picture handlers all assume this.
        /// </summary>
        private void FeedComboboxWithOptions()
        {
            // Adding items does not select one, so SelectedIndex stays -1 until Load or
            // Method_CheckedChanged sets it.
            comboBoxVerticalReferenceDatum.Items.Add(appCableLengthOption);
            comboBoxVerticalReferenceDatum.Items.Add(appManualMeasurementOption);
            comboBoxTopOfCasing.Items.Add(appCableLengthOption);
            comboBoxTopOfCasing.Items.Add(appManualMeasurementOption);
        }

        private void FormBarometricCompensation_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is vetoed while a run is in progress and turned into a cancellation request.
            // The handler's finally block stops the stopwatch and then calls Close again, so that
            // second close goes through. Before the first Compensate click the controller is null
            // and closing is allowed.
            if (m_barometerCompensationController?.StopwatchBaroComp.IsRunning ?? false)
            {
                e.Cancel = true;
                // Only requests cancellation; the loop sees it at its next check between series.
                m_cancellationTokenSource.Cancel();
            }
        }

        private void FormBarometricCompensation_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so F1 reaches the form even when a child
            // control has focus.
            if (e.KeyCode == Keys.F1)
            {
                ButtonHelp_Click(sender, e);
            }
        }

        private void FormBarometricCompensation_Load(object sender, EventArgs e)
        {
            // Each option's diagram image is assigned at load; which one is visible is decided by
            // the combo handlers.
            pictureBoxToCMM.Image = Resources.baro_comp_option_B2;
            pictureBoxToCCL.Image = Resources.baro_comp_option_B1;
            pictureBoxVRDCL.Image = Resources.baro_comp_option_C1;
            pictureBoxVRDMM.Image = Resources.baro_comp_option_C2;
            pictureBoxNone.Image = Resources.baro_comp_option_A;
            FeedComboboxWithOptions();
            // This runs after the combo boxes are filled, because SelectedIndex needs the items.
            // Checking a radio button triggers Method_CheckedChanged, which selects index 0, so
            // the saved index is set afterwards to override it.
            switch (Settings.Default.BaroCompOption)
            {
                // A saved value matching no case leaves every radio button unchecked, and
                // GetBaroCompType then falls to the top-of-casing branch with index -1, giving
                // TopOfCasingManualMeasurement.
                case None:
                    radioButtonNone.Checked = true;
                    break;
                case TopOfCasingCableLength:
                    radioButtonTopOfCasing.Checked = true;
                    comboBoxTopOfCasing.SelectedIndex = 0;
                    break;
                case TopOfCasingManualMeasurement:
                    radioButtonTopOfCasing.Checked = true;
                    comboBoxTopOfCasing.SelectedIndex = 1;
                    break;
                case VerticalReferenceDatumCableLength:
                    radioButtonVerticalReferenceDatum.Checked = true;
                    comboBoxVerticalReferenceDatum.SelectedIndex = 0;
                    break;
                case VerticalReferenceDatumManualMeasurement:
                    radioButtonVerticalReferenceDatum.Checked = true;
                    comboBoxVerticalReferenceDatum.SelectedIndex = 1;
                    break;
            }
            // The label shows the short name of the current project's vertical reference datum.
            verticalLabel1.NewText = ProjectController.Instance.CurrentProject.VerticalReferenceDatum.ShortDatumName;
        }

        /// <summary>
        /// Maps the current UI state to a method. Example: the vertical reference datum radio
        /// checked with index 1 gives VerticalReferenceDatumManualMeasurement.
        /// </summary>
        private BarometricCompensationMethod GetBaroCompType()
        {
            BarometricCompensationMethod baroCompType;
            if (radioButtonNone.Checked)
            {
                baroCompType = None;
            }
            else
            {
                if (radioButtonVerticalReferenceDatum.Checked)
                {
                    // Any index other than 0, including -1, maps to manual measurement.
                    baroCompType = comboBoxVerticalReferenceDatum.SelectedIndex == 0
                        ? VerticalReferenceDatumCableLength
                        : VerticalReferenceDatumManualMeasurement;
                }
                else
                {
                    // Top of casing is the fallback when neither of the other two radio buttons is
                    // checked.
                    baroCompType = comboBoxTopOfCasing.SelectedIndex == 0
                        ? TopOfCasingCableLength
                        : TopOfCasingManualMeasurement;
                }
            }
            return baroCompType;
        }

        /// <summary>
        /// Enables and disables comboboxes depending on the checkbox that is checkedChanged.
        /// </summary>
        private void Method_CheckedChanged(object sender, EventArgs e)
        {
            // Only the combo box of the checked option stays enabled; the others are cleared to
            // -1. Selecting an option resets its combo box to cable length.
            if (radioButtonNone.Checked)
            {
                comboBoxTopOfCasing.SelectedIndex = -1;
                comboBoxTopOfCasing.Enabled = false;
                comboBoxVerticalReferenceDatum.SelectedIndex = -1;
                comboBoxVerticalReferenceDatum.Enabled = false;
            }
            else
            {
                if (radioButtonTopOfCasing.Checked)
                {
                    comboBoxVerticalReferenceDatum.SelectedIndex = -1;
                    comboBoxVerticalReferenceDatum.Enabled = false;
                    // Setting the index fires the picture handler, so selecting an option also
                    // shows its cable-length diagram.
                    comboBoxTopOfCasing.SelectedIndex = 0;
                    comboBoxTopOfCasing.Enabled = true;
                }
                else
                {
                    if (radioButtonVerticalReferenceDatum.Checked)
                    {
                        comboBoxTopOfCasing.SelectedIndex = -1;
                        comboBoxTopOfCasing.Enabled = false;
                        comboBoxVerticalReferenceDatum.SelectedIndex = 0;
                        comboBoxVerticalReferenceDatum.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when nothing needs confirming or the user answers Yes; false means the run
        /// must not start.
        /// </summary>
        private bool RecompensateCompensatedDataSeries(BarometerCompensationController barometerCompensationController)
        {
            bool ok = true;
            // The user is asked for confirmation only when some selected series are already
            // compensated. Declining sets DialogResult to Cancel and skips the run.
            if (barometerCompensationController.AskUserConfirmationIfDeleteCompensatedParameter(m_dataSeriesIds))
            {
                if (MessageBox.Show(appMsgConfirmDoCompensation, ResourceManagerWrapper.MessageBoxTitle,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    DialogResult = DialogResult.Cancel;
                    ok = false;
                }
            }
            return ok;
        }

        /// <summary>
        /// Runs on the UI thread through Progress&lt;T&gt;; the percentages it receives come from
        /// the loop and lie between 1 and 100.
        /// </summary>
        private void ReportCompensationProgress(TaskProgressReport taskProgressReport)
        {
            toolStripProgressBar.Value = taskProgressReport.Percentage;
            toolStripStatusLabel.Text = taskProgressReport.Message;
        }

        #endregion

        #region private methods

        private void ShowBaroCompLog()
        {
            // The log is built from the controller's lists, including the cancelled entries the
            // finally block added just before.
            StringBuilder baroCompLog = m_barometerCompensationController.BuildBaroCompLog();
            FormShowLog formShowLog = new FormShowLog(appBarometricCompensationLog, baroCompLog);
            formShowLog.Owner = this;
            // Blocks until the log is closed. The form is then disposed here, because a form shown
            // with ShowDialog is not disposed when it closes.
            formShowLog.ShowDialog();
            formShowLog.Dispose();
        }

        #endregion

        /// <summary>
        /// Moves the label up by half its new height each time its size changes.
        /// </summary>
        private void verticalLabel1_SizeChanged(object sender, EventArgs e)
        {
            // Integer division: a new height of 41 moves the label up by 20 pixels, and each
            // further size change moves it again.
            verticalLabel1.Location = new Point(verticalLabel1.Location.X,
                    verticalLabel1.Location.Y - verticalLabel1.Size.Height / 2);
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so the null check keeps this
            // from throwing.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout code. It hooks all three radio buttons to Method_CheckedChanged, makes
        /// buttonCancel the Escape key's button, sets KeyPreview for F1, and hooks Load,
        /// FormClosing and KeyDown.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormBarometricCompensation));
            radioButtonNone = new RadioButton();
            panelButtons = new Panel();
            buttonHelp = new Button();
            buttonCancel = new Button();
            buttonCompensate = new Button();
            radioButtonTopOfCasing = new RadioButton();
            radioButtonVerticalReferenceDatum = new RadioButton();
            labelNone = new Label();
            labelTOC = new Label();
            comboBoxVerticalReferenceDatum = new ComboBox();
            comboBoxTopOfCasing = new ComboBox();
            groupBoxNone = new GroupBox();
            pictureBoxNone = new PictureBox();
            groupBoxVerticalReferenceDatum = new GroupBox();
            verticalLabel1 = new VerticalLabel();
            pictureBoxVRDMM = new PictureBox();
            labelVRDDiverPositionFrom = new Label();
            pictureBoxVRDCL = new PictureBox();
            labelREF = new Label();
            groupBoxTopOfCasing = new GroupBox();
            pictureBoxToCCL = new PictureBox();
            labelToCDiverPositionFrom = new Label();
            pictureBoxToCMM = new PictureBox();
            labelVRDRadio = new Label();
            labelToCRadio = new Label();
            panelOptions = new Panel();
            tableLayoutPanel1 = new TableLayoutPanel();
            statusStrip1 = new StatusStrip();
            toolStripProgressBar = new ToolStripProgressBar();
            toolStripStatusLabel = new ToolStripStatusLabel();
            panelButtons.SuspendLayout();
            groupBoxNone.SuspendLayout();
            ((ISupportInitialize)pictureBoxNone).BeginInit();
            groupBoxVerticalReferenceDatum.SuspendLayout();
            ((ISupportInitialize)pictureBoxVRDMM).BeginInit();
            ((ISupportInitialize)pictureBoxVRDCL).BeginInit();
            groupBoxTopOfCasing.SuspendLayout();
            ((ISupportInitialize)pictureBoxToCCL).BeginInit();
            ((ISupportInitialize)pictureBoxToCMM).BeginInit();
            panelOptions.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            statusStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // radioButtonNone
            // 
            resources.ApplyResources(radioButtonNone, "radioButtonNone");
            radioButtonNone.Name = "radioButtonNone";
            radioButtonNone.TabStop = true;
            radioButtonNone.UseVisualStyleBackColor = true;
            radioButtonNone.CheckedChanged += Method_CheckedChanged;
            // 
            // panelButtons
            // 
            resources.ApplyResources(panelButtons, "panelButtons");
            panelButtons.Controls.Add(buttonHelp);
            panelButtons.Controls.Add(buttonCancel);
            panelButtons.Controls.Add(buttonCompensate);
            panelButtons.Name = "panelButtons";
            // 
            // buttonHelp
            // 
            resources.ApplyResources(buttonHelp, "buttonHelp");
            buttonHelp.Name = "buttonHelp";
            buttonHelp.UseVisualStyleBackColor = true;
            buttonHelp.Click += ButtonHelp_Click;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Name = "buttonCancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += ButtonCancel_Click;
            // 
            // buttonCompensate
            // 
            resources.ApplyResources(buttonCompensate, "buttonCompensate");
            buttonCompensate.Name = "buttonCompensate";
            buttonCompensate.UseVisualStyleBackColor = true;
            buttonCompensate.Click += ButttonCompensate_Click;
            // 
            // radioButtonTopOfCasing
            // 
            resources.ApplyResources(radioButtonTopOfCasing, "radioButtonTopOfCasing");
            radioButtonTopOfCasing.Name = "radioButtonTopOfCasing";
            radioButtonTopOfCasing.TabStop = true;
            radioButtonTopOfCasing.UseVisualStyleBackColor = true;
            radioButtonTopOfCasing.CheckedChanged += Method_CheckedChanged;
            // 
            // radioButtonVerticalReferenceDatum
            // 
            resources.ApplyResources(radioButtonVerticalReferenceDatum, "radioButtonVerticalReferenceDatum");
            radioButtonVerticalReferenceDatum.Name = "radioButtonVerticalReferenceDatum";
            radioButtonVerticalReferenceDatum.TabStop = true;
            radioButtonVerticalReferenceDatum.UseVisualStyleBackColor = true;
            radioButtonVerticalReferenceDatum.CheckedChanged += Method_CheckedChanged;
            // 
            // labelNone
            // 
            resources.ApplyResources(labelNone, "labelNone");
            labelNone.ForeColor = SystemColors.ControlText;
            labelNone.Name = "labelNone";
            // 
            // labelTOC
            // 
            resources.ApplyResources(labelTOC, "labelTOC");
            labelTOC.ForeColor = SystemColors.ControlText;
            labelTOC.Name = "labelTOC";
            // 
            // comboBoxVerticalReferenceDatum
            // 
            resources.ApplyResources(comboBoxVerticalReferenceDatum, "comboBoxVerticalReferenceDatum");
            comboBoxVerticalReferenceDatum.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxVerticalReferenceDatum.FormattingEnabled = true;
            comboBoxVerticalReferenceDatum.Name = "comboBoxVerticalReferenceDatum";
            comboBoxVerticalReferenceDatum.SelectedIndexChanged += ComboBoxVerticalReferenceDatum_SelectedIndexChanged;
            // 
            // comboBoxTopOfCasing
            // 
            resources.ApplyResources(comboBoxTopOfCasing, "comboBoxTopOfCasing");
            comboBoxTopOfCasing.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxTopOfCasing.FormattingEnabled = true;
            comboBoxTopOfCasing.Name = "comboBoxTopOfCasing";
            comboBoxTopOfCasing.SelectedIndexChanged += ComboBoxTopOfCasing_SelectedIndexChanged;
            // 
            // groupBoxNone
            // 
            resources.ApplyResources(groupBoxNone, "groupBoxNone");
            groupBoxNone.Controls.Add(pictureBoxNone);
            groupBoxNone.Name = "groupBoxNone";
            groupBoxNone.TabStop = false;
            // 
            // pictureBoxNone
            // 
            resources.ApplyResources(pictureBoxNone, "pictureBoxNone");
            pictureBoxNone.Name = "pictureBoxNone";
            pictureBoxNone.TabStop = false;
            // 
            // groupBoxVerticalReferenceDatum
            // 
            resources.ApplyResources(groupBoxVerticalReferenceDatum, "groupBoxVerticalReferenceDatum");
            groupBoxVerticalReferenceDatum.Controls.Add(verticalLabel1);
            groupBoxVerticalReferenceDatum.Controls.Add(pictureBoxVRDMM);
            groupBoxVerticalReferenceDatum.Controls.Add(labelVRDDiverPositionFrom);
            groupBoxVerticalReferenceDatum.Controls.Add(pictureBoxVRDCL);
            groupBoxVerticalReferenceDatum.Controls.Add(labelREF);
            groupBoxVerticalReferenceDatum.Controls.Add(comboBoxVerticalReferenceDatum);
            groupBoxVerticalReferenceDatum.Name = "groupBoxVerticalReferenceDatum";
            groupBoxVerticalReferenceDatum.TabStop = false;
            // 
            // verticalLabel1
            // 
            resources.ApplyResources(verticalLabel1, "verticalLabel1");
            verticalLabel1.BackColor = SystemColors.Control;
            verticalLabel1.ForeColor = Color.Red;
            verticalLabel1.Name = "verticalLabel1";
            verticalLabel1.NewText = "vert ref datum";
            verticalLabel1.SizeChanged += verticalLabel1_SizeChanged;
            // 
            // pictureBoxVRDMM
            // 
            resources.ApplyResources(pictureBoxVRDMM, "pictureBoxVRDMM");
            pictureBoxVRDMM.Name = "pictureBoxVRDMM";
            pictureBoxVRDMM.TabStop = false;
            // 
            // labelVRDDiverPositionFrom
            // 
            resources.ApplyResources(labelVRDDiverPositionFrom, "labelVRDDiverPositionFrom");
            labelVRDDiverPositionFrom.Name = "labelVRDDiverPositionFrom";
            // 
            // pictureBoxVRDCL
            // 
            resources.ApplyResources(pictureBoxVRDCL, "pictureBoxVRDCL");
            pictureBoxVRDCL.Name = "pictureBoxVRDCL";
            pictureBoxVRDCL.TabStop = false;
            // 
            // labelREF
            // 
            resources.ApplyResources(labelREF, "labelREF");
            labelREF.ForeColor = SystemColors.ControlText;
            labelREF.Name = "labelREF";
            // 
            // groupBoxTopOfCasing
            // 
            resources.ApplyResources(groupBoxTopOfCasing, "groupBoxTopOfCasing");
            groupBoxTopOfCasing.Controls.Add(pictureBoxToCCL);
            groupBoxTopOfCasing.Controls.Add(labelToCDiverPositionFrom);
            groupBoxTopOfCasing.Controls.Add(pictureBoxToCMM);
            groupBoxTopOfCasing.Controls.Add(comboBoxTopOfCasing);
            groupBoxTopOfCasing.Controls.Add(labelTOC);
            groupBoxTopOfCasing.Name = "groupBoxTopOfCasing";
            groupBoxTopOfCasing.TabStop = false;
            // 
            // pictureBoxToCCL
            // 
            resources.ApplyResources(pictureBoxToCCL, "pictureBoxToCCL");
            pictureBoxToCCL.Name = "pictureBoxToCCL";
            pictureBoxToCCL.TabStop = false;
            // 
            // labelToCDiverPositionFrom
            // 
            resources.ApplyResources(labelToCDiverPositionFrom, "labelToCDiverPositionFrom");
            labelToCDiverPositionFrom.Name = "labelToCDiverPositionFrom";
            // 
            // pictureBoxToCMM
            // 
            resources.ApplyResources(pictureBoxToCMM, "pictureBoxToCMM");
            pictureBoxToCMM.Name = "pictureBoxToCMM";
            pictureBoxToCMM.TabStop = false;
            // 
            // labelVRDRadio
            // 
            resources.ApplyResources(labelVRDRadio, "labelVRDRadio");
            labelVRDRadio.Name = "labelVRDRadio";
            // 
            // labelToCRadio
            // 
            resources.ApplyResources(labelToCRadio, "labelToCRadio");
            labelToCRadio.Name = "labelToCRadio";
            // 
            // panelOptions
            // 
            resources.ApplyResources(panelOptions, "panelOptions");
            panelOptions.Controls.Add(labelToCRadio);
            panelOptions.Controls.Add(radioButtonNone);
            panelOptions.Controls.Add(radioButtonTopOfCasing);
            panelOptions.Controls.Add(labelVRDRadio);
            panelOptions.Controls.Add(radioButtonVerticalReferenceDatum);
            panelOptions.Controls.Add(groupBoxTopOfCasing);
            panelOptions.Controls.Add(labelNone);
            panelOptions.Controls.Add(groupBoxVerticalReferenceDatum);
            panelOptions.Controls.Add(groupBoxNone);
            panelOptions.Name = "panelOptions";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(panelButtons, 0, 2);
            tableLayoutPanel1.Controls.Add(panelOptions, 0, 1);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // statusStrip1
            // 
            resources.ApplyResources(statusStrip1, "statusStrip1");
            statusStrip1.Items.AddRange(new ToolStripItem[] { toolStripProgressBar, toolStripStatusLabel });
            statusStrip1.Name = "statusStrip1";
            statusStrip1.SizingGrip = false;
            // 
            // toolStripProgressBar
            // 
            resources.ApplyResources(toolStripProgressBar, "toolStripProgressBar");
            toolStripProgressBar.Name = "toolStripProgressBar";
            // 
            // toolStripStatusLabel
            // 
            resources.ApplyResources(toolStripStatusLabel, "toolStripStatusLabel");
            toolStripStatusLabel.Name = "toolStripStatusLabel";
            // 
            // FormBarometricCompensation
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            Controls.Add(statusStrip1);
            Controls.Add(tableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            KeyPreview = true;
            MaximizeBox = false;
            Name = "FormBarometricCompensation";
            ShowIcon = false;
            ShowInTaskbar = false;
            FormClosing += FormBarometricCompensation_FormClosing;
            Load += FormBarometricCompensation_Load;
            KeyDown += FormBarometricCompensation_KeyDown;
            panelButtons.ResumeLayout(false);
            groupBoxNone.ResumeLayout(false);
            ((ISupportInitialize)pictureBoxNone).EndInit();
            groupBoxVerticalReferenceDatum.ResumeLayout(false);
            groupBoxVerticalReferenceDatum.PerformLayout();
            ((ISupportInitialize)pictureBoxVRDMM).EndInit();
            ((ISupportInitialize)pictureBoxVRDCL).EndInit();
            groupBoxTopOfCasing.ResumeLayout(false);
            groupBoxTopOfCasing.PerformLayout();
            ((ISupportInitialize)pictureBoxToCCL).EndInit();
            ((ISupportInitialize)pictureBoxToCMM).EndInit();
            panelOptions.ResumeLayout(false);
            panelOptions.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
