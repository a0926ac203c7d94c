/*
 * Shows a dialog that starts a connected logger immediately, at a date and time the user picks, or
 * at a time the device itself proposes, and can first set the device clock to project time. The
 * constructor reads the logger clock and project time, waits 1200 ms and reads the clock again to
 * decide whether the shown logger time should advance. Load restores the last choices from
 * settings, or forces a fixed future start for one device type. A one-second timer then advances
 * both shown clocks locally without asking the device. Start checks again that the clock moved,
 * stores the choices and calls the controller. For one connection type a second timer sends
 * keep-alive requests every 5 seconds and aborts the dialog when a reply fails or the allowed
 * count runs out.
 */
using System;
using System.Windows.Forms;

namespace DiverOffice.Gui
{
    public class FormStartLogger : Form
    {
        private BL.LoggerController m_loggerController;
        /// <summary>
        /// Set in Load to DateTime.Now, then replaced by the device's proposed time when the device
        /// supports it; Start uses it unchanged for the smart start.
        /// </summary>
        private DateTime m_calculatedSmartFutureStartDateTime;
        private DateTime m_loggerTime;
        private DateTime m_loggerTimeAtInitialize; // Seconds ommited
        /// <summary>
        /// Seconds added to the shown logger time on each clock tick. It is 1 when the clock moved
        /// during the constructor's wait and 0 otherwise, and Start sets it back to 0 when the user
        /// rejects a slow clock.
        /// </summary>
        private int m_loggerTimeIncrement;
        private DateTime m_projectTime;
        private double m_projectUtcOffset;
        private string m_diverHubUid;
        private DateTime m_projectTimeAtInitialize; // Seconds ommited
        /// <summary>
        /// Used twice: as the constructor's sleep in milliseconds and as the argument to each
        /// keep-alive request.
        /// </summary>
        private const int TIMEOUTDIVERGATE = 1200;
        private const int m_KeepAliveInterval = 5000;
        /// <summary>
        /// Integer division, so a setting of 62 also gives 12. Field initializers run before the
        /// constructor body, so the count is fixed before the form exists.
        /// </summary>
        private int m_NumberOfSuccessiveKeepAliveActionsAllowed = Properties.Settings.Default.CommuncationSessionDuration / 5; // Allow the diver time for zero drifts, e.g. 12 is equal to 12*5==60 seconds
        /// <summary>
        /// Keep-alive ticks since the last reset in DxtKeepAliveOn_Off; it is compared with the
        /// allowed count on every tick.
        /// </summary>
        private int m_NumberOfKeepAliveActions;
        private System.ComponentModel.IContainer components;
        private DateTimePicker dateTimePickerFutureStartTime;
        private Label labelWarning;
        private RadioButton radioButtonSmartFutureStart;
        private Panel panelDateTimePicker;
        private DateTimePicker dateTimePickerFutureStartDate;
        private RadioButton radioButtonFutureStart;
        private RadioButton radioButtonImmediateStart;
        private CheckBox checkBoxSyncClock;
        private GroupBox groupBoxStartDiver;
        private PictureBox pictureBox1;
        private GroupBox groupBoxTimeGoing;
        private Label labelRDiverTime;
        private Label labelTDiveTime;
        private ToolTip toolTip1;
        private Label labelRProjectTime;
        private Label labelTProjectTime;
        private System.Windows.Forms.Timer timerClockTick;
        private Label labelSmartFutureStart;
        private System.Windows.Forms.Timer timerKeepDxtAlive;
        private StatusStrip statusStripKeepDxtAlive;
        private ToolStripProgressBar toolStripProgressBarKeepDxtAlive;
        private ToolStripStatusLabel toolStripLabelKeepDxtAlive;
        private ToolStripStatusLabel toolStripStatusWarningImage;
        private Button buttonHelp;
        private Button buttonCancel;
        private Button buttonStart;
        private Panel panel1;

        #region Constructors

        /// <summary>
        /// Blocks the UI thread for about 1.2 s before the form is shown, because the clock is read
        /// twice with a sleep between.
        /// </summary>
        public FormStartLogger()
        {
            InitializeComponent();

            // Initialize received time
            m_loggerController = BL.LoggerController.GetInstance();
            m_loggerTime = m_loggerController.GetClock();
            m_loggerTimeAtInitialize = m_loggerTime;

            // Initialize project time
            m_projectTime = BL.ProjectController.Instance.GetProjectTime();
            m_projectUtcOffset = BL.ProjectController.Instance.GetUtcOffsetFromProjectTime();
            m_diverHubUid = BL.ProjectController.Instance.GetDiverHubUid();
            m_projectTimeAtInitialize = m_projectTime;

            // Wait for time for DiverGate (perhaps)
            System.Threading.Thread.Sleep(TIMEOUTDIVERGATE); // Give time for DiverGate

            // Now check if clock is running
            DateTime pcTimeAfter = m_loggerController.GetClock();
            // Two equal reads leave the increment at 0, so the shown logger time stays frozen
            // until Start is clicked.
            if (m_loggerTimeAtInitialize != pcTimeAfter)
            {
                m_loggerTimeIncrement = 1;
            }
        }

        /// <summary>
        /// The label shows 5000 * N / 1000 seconds; with N = 12 that is 60. For the USB connection
        /// DxtKeepAliveOn_Off then overwrites it with the N - 1 value.
        /// </summary>
        private void InitTimeoutStatusBar()
        {
            timerKeepDxtAlive.Interval = m_KeepAliveInterval;
            toolStripStatusWarningImage.Visible = false;
            toolStripProgressBarKeepDxtAlive.Value = 100;
            toolStripLabelKeepDxtAlive.Text = string.Format(BL.AppStrings.appDxtTimeout, m_KeepAliveInterval * (m_NumberOfSuccessiveKeepAliveActionsAllowed) / 1000);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The choices are written to the settings before any check, so they are kept even when the
        /// start is refused or fails.
        /// </summary>
        private void BtnStart_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            Properties.Settings.Default.diverStartSyncTime = checkBoxSyncClock.Checked;
            Properties.Settings.Default.diverStartFutureStart = radioButtonFutureStart.Checked;
            Properties.Settings.Default.diverStartSmartFutureStart = radioButtonSmartFutureStart.Checked;
            Properties.Settings.Default.diverStartImmediateStart = radioButtonImmediateStart.Checked;

            // Check project time against time at initiation
            m_projectTime = BL.ProjectController.Instance.GetProjectTime();
            // Project time elapsed since construction, less one second of slack. Example: 10 s
            // elapsed gives 9 s, so the logger read must be at least the constructor value plus 9
            // s to avoid the slow-clock question.
            TimeSpan deltaTime = m_projectTime - m_projectTimeAtInitialize - TimeSpan.FromSeconds(1);

            // Check that the clock is running
            DateTime pcTimeAfter = m_loggerController.GetClock();
            // An unchanged value means the device clock has not moved since the constructor; the
            // dialog closes without starting anything.
            if (m_loggerTimeAtInitialize == pcTimeAfter)
            {
                MessageBox.Show(BL.AppStrings.appMsgClockStopped, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                Cursor = Cursors.Default;
                this.Close();
                return;
            }

            // Check that the clock didn't run too slow (more than 1200 ms)
            if (pcTimeAfter < (m_loggerTimeAtInitialize + deltaTime))
            {
                // Maybe the clock isn't running 
                if (MessageBox.Show(BL.AppStrings.appMsgClockTooSlow, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    // Answering No keeps the dialog open with the shown logger time frozen at the
                    // latest read; Yes goes on to the start.
                    Cursor = Cursors.Default;
                    m_loggerTime = pcTimeAfter;
                    m_loggerTimeIncrement = 0;
                    return;
                }
            }

            try
            {
                // These two barometric types start immediately, whatever radio button or sync
                // option is chosen, and then get one keep-alive request.
                if(m_loggerController.Is18DxtBaro() || m_loggerController.Is22DxtBaro())
                {
                    m_loggerController.StartLogger();
                    m_loggerController.KeepDxtAlive(m_KeepAliveInterval);
                }
                else if (radioButtonFutureStart.Checked)
                {
                    // Date comes from one picker and time from the other; milliseconds are
                    // dropped.
                    DateTime futureStart = new DateTime(dateTimePickerFutureStartDate.Value.Year,
                                                        dateTimePickerFutureStartDate.Value.Month,
                                                        dateTimePickerFutureStartDate.Value.Day,
                                                        dateTimePickerFutureStartTime.Value.Hour,
                                                        dateTimePickerFutureStartTime.Value.Minute,
                                                        dateTimePickerFutureStartTime.Value.Second);

                    // Future start in the past?
                    if (checkBoxSyncClock.Checked)
                    {
                        // When syncing, the logger clock is about to become project time, so the
                        // check uses project time. It runs before the sync, so a refused time
                        // leaves the device clock untouched.
                        if (futureStart < m_projectTime)
                        {
                            MessageBox.Show(BL.AppStrings.appMsgFutureStartTimeInThePast, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            // Returning inside the try still runs the finally block, so the cursor
                            // is reset and the dialog stays open for a new choice.
                            return;
                        }

                        m_loggerController.SyncClock(m_projectTime, m_projectUtcOffset);
                        // Read back after syncing so the shown time and later checks use the
                        // device's new clock.
                        m_loggerTime = m_loggerController.GetClock();
                    }
                    else if (futureStart < m_loggerTime)
                    {
                        MessageBox.Show(BL.AppStrings.appMsgFutureStartTimeInThePast, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        return;
                    }

                    m_loggerController.StartLoggerInFuture(futureStart);
                }
                else //immediate or Smart Future Start
                {
                    // The sync runs before both the immediate start and the smart start.
                    if (checkBoxSyncClock.Checked)
                    {
                        m_loggerController.SyncClock(m_projectTime, m_projectUtcOffset);
                        m_loggerTime = m_loggerController.GetClock();
                    }

                    //Normal immediate start
                    if (radioButtonImmediateStart.Checked)
                    {
                        m_loggerController.StartLogger();
                    }
                    //Smart Future Start
                    else
                    {
                        // Future start in the past?  Should never happend ;)
                        if (m_calculatedSmartFutureStartDateTime < m_loggerTime)
                        {
                            MessageBox.Show(BL.AppStrings.appMsgFutureStartTimeInThePast, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            return;
                        }
                        // The smart time was read once in Load and is not refreshed here. It is
                        // compared with the logger time, which may just have been synced.
                        m_loggerController.StartLoggerInFuture(m_calculatedSmartFutureStartDateTime);
                    }
                }
                
                //Done
                DialogResult = DialogResult.OK;
                // Reached only after a start call returns without an exception; on any error the
                // dialog stays open.
                Close();
            }
            catch (BL.CommunicationException x)
            {
                // A communication failure is shown and the dialog stays open, so the user can
                // retry.
                ResourceManagerWrapper.ShowCommunicationError(x);
            }
            catch (Exception x)
            {
                // Failures logged in calling classes
                ResourceManagerWrapper.ShowCommonError(x.Message, x);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void FormStartLogger_Load(object sender, EventArgs e)
        {
            // Runs before DxtKeepAliveOn_Off, which overwrites the same label for the USB
            // connection.
            InitTimeoutStatusBar();

            // WATCH DOG
            DxtKeepAliveOn_Off(true);

            // This type allows only a future start at the next whole hour of the logger clock,
            // with no sync and with the pickers locked.
            if (m_loggerController.DxtDiverType.Equals(BL.DxtController.DiverType.PrimaDwa))
            {
                checkBoxSyncClock.Checked = false;
                radioButtonFutureStart.Checked = true;
                radioButtonImmediateStart.Checked = false;
                radioButtonSmartFutureStart.Checked = false;

                //Nicer to set default date time at next exact hour
                DateTime fsTime = GetNextExactHour(m_loggerTime);

                checkBoxSyncClock.Enabled = false;
                radioButtonFutureStart.Enabled = true;
                radioButtonImmediateStart.Enabled = false;
                radioButtonSmartFutureStart.Enabled = false;

                dateTimePickerFutureStartDate.Value = fsTime;
                dateTimePickerFutureStartTime.Value = fsTime;
                dateTimePickerFutureStartDate.Enabled = false;
                dateTimePickerFutureStartTime.Enabled = false;
            }
            else
            {
                // Restoring the check box raises its CheckedChanged handler, which rebases the
                // pickers; the final assignment below sets them again.
                checkBoxSyncClock.Checked = Properties.Settings.Default.diverStartSyncTime;
                radioButtonFutureStart.Checked = Properties.Settings.Default.diverStartFutureStart;
                radioButtonSmartFutureStart.Checked = Properties.Settings.Default.diverStartSmartFutureStart;
                radioButtonImmediateStart.Checked = Properties.Settings.Default.diverStartImmediateStart;

                buttonStart.Select();
                 
                //Only some divers have SmartFutureStart
                radioButtonSmartFutureStart.Enabled = m_loggerController.HasSmartFutureStart();
                // Fallback so the field holds a real time even when smart start is unsupported.
                m_calculatedSmartFutureStartDateTime = DateTime.Now;
                if (m_loggerController.HasSmartFutureStart())
                {
                    // Asked once per dialog; the label shows this same value that Start later
                    // uses.
                    m_calculatedSmartFutureStartDateTime = m_loggerController.GetSmartFutureStartTime();
                    labelSmartFutureStart.Text = m_calculatedSmartFutureStartDateTime.ToString();
                }
                else
                {
                    //Can't use smart future start because it's not supported in connected diver. Choose Future Start as default
                    if (Properties.Settings.Default.diverStartSmartFutureStart)
                    {
                        // A saved smart-start choice cannot be honoured, so it falls back to a
                        // future start.
                        radioButtonSmartFutureStart.Checked = false;
                        radioButtonFutureStart.Checked = true;
                        radioButtonImmediateStart.Checked = false;
                    }

                    labelSmartFutureStart.Text = "";
                }
            }

            labelRDiverTime.Text = m_loggerTime.ToString();
            labelRProjectTime.Text = m_projectTime.ToString();

            // For the locked device type sync is unchecked, so this gives the same logger-based
            // hour set above.
            DateTime future = GetFutureStartTime();
            dateTimePickerFutureStartDate.Value = future;
            dateTimePickerFutureStartTime.Value = future;
        }

        /// <summary>
        /// Uses project time when syncing, because the logger clock will be set to it before the
        /// start.
        /// </summary>
        private DateTime GetFutureStartTime()
        {
            if (!checkBoxSyncClock.Checked)
            {
                return GetNextExactHour(m_loggerTime);
            }

            return GetNextExactHour(m_projectTime);
        }

        /// <summary>
        /// Rounds up to the next whole hour. Example: 10:15:42 gives 11:00:00, and 10:00:00 also
        /// gives 11:00:00, a full hour ahead. AddHours throws near DateTime.MaxValue, and the catch
        /// then returns PC time plus one hour without rounding.
        /// </summary>
        private DateTime GetNextExactHour(DateTime dtIn)
        {
            DateTime nextHour;
            try
            {
                nextHour = dtIn.AddHours(1);
                nextHour = new DateTime(nextHour.Year, nextHour.Month, nextHour.Day, nextHour.Hour, 0, 0);
            }
            catch
            {
                nextHour = DateTime.Now.AddHours(1);
            }

            return nextHour;
        }

        private void RadioButtonFutureStart_CheckedChanged(object sender, EventArgs e)
        {
            // Raised when the button is checked and when it is unchecked, so the pickers are
            // enabled only in future-start mode.
            panelDateTimePicker.Enabled = radioButtonFutureStart.Checked;
        }

        private void ButtonHelp_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            try
            {
                HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.59.html");
            }
            catch (Exception x)
            {
                ResourceManagerWrapper.ShowBLCustomError(BL.AppStrings.appMsgHelpFileNotFound, x);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void FormStartLogger_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so F1 reaches the form even when a child
            // control has focus.
            if (e.KeyCode == Keys.F1)
            {
                ButtonHelp_Click(sender, e);
            }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            RefreshTime();
        }

        /// <summary>
        /// The clocks are advanced locally on each 1000 ms tick and not read from the device, so
        /// the shown values can drift from the real clocks.
        /// </summary>
        private void RefreshTime()
        {
            m_projectTime = m_projectTime.AddSeconds(1);
            labelRProjectTime.Text = m_projectTime.ToString();

            m_loggerTime = m_loggerTime.AddSeconds(m_loggerTimeIncrement);
            labelRDiverTime.Text = m_loggerTime.ToString();

            dateTimePickerFutureStartDate.Value.AddSeconds(1);
        }

        private void CheckBoxSyncClock_CheckedChanged(object sender, EventArgs e)
        {
            // Rebases both pickers whenever the sync option changes, which discards any time the
            // user entered.
            DateTime fs = GetFutureStartTime();
            dateTimePickerFutureStartDate.Value = fs;
            dateTimePickerFutureStartTime.Value = fs;
        }

        /// <summary>
        /// Trace with N = 12: ticks 1 to 11 send a request while the count is below 11, and each
        /// good reply raises the count and lowers the bar (92, 84 and so on). On tick 12 no request
        /// is sent, the reply stays false and the dialog closes with Abort, about 60 s after the
        /// reset. An exception from the request also leaves the reply false.
        /// </summary>
        private void TimerKeepDxtAlive_Tick(object sender, EventArgs e)
        {
            bool DxtIsAliveReply = false;
            try
            {
                if (m_NumberOfKeepAliveActions < (m_NumberOfSuccessiveKeepAliveActionsAllowed - 1))
                {
                    DxtIsAliveReply = m_loggerController.KeepDxtAlive(TIMEOUTDIVERGATE);
                }
            }
            catch { }
            finally
            {
                // When the reply is false, short-circuiting skips the increment; the dialog closes
                // either way.
                if ((!DxtIsAliveReply) || ((++m_NumberOfKeepAliveActions) >= m_NumberOfSuccessiveKeepAliveActionsAllowed))
                {
                    timerKeepDxtAlive.Stop();
                    toolStripStatusWarningImage.Visible = true;
                    DialogResult = DialogResult.Abort;
                    Close();
                }
                else
                {
                    // Integer percentage of the allowed ticks left; the clamps keep it inside the
                    // progress bar's 0–100 range.
                    int a = 100 - (100 * (m_NumberOfKeepAliveActions) / m_NumberOfSuccessiveKeepAliveActionsAllowed);
                    if (a > 100)
                        a = 100;
                    if (a < 0)
                        a = 0;
                    toolStripProgressBarKeepDxtAlive.Value = a;
                    // 5000 / 1000 is evaluated first, giving 5 s times the ticks left.
                    toolStripLabelKeepDxtAlive.Text = string.Format(BL.AppStrings.appDxtTimeout, m_KeepAliveInterval / 1000 * (m_NumberOfSuccessiveKeepAliveActionsAllowed - m_NumberOfKeepAliveActions));
                }
            }
        }

        private void DxtKeepAliveOn_Off(bool On)
        {
            // Only the USB connection uses the keep-alive timer and status strip; for any other
            // device this method does nothing.
            if (m_loggerController.ConnectedDevice.Equals(BL.TypeOfConnectedDevice.DraretorDiverUsb))
            {
                timerKeepDxtAlive.Enabled = On;
                if (On)
                    timerKeepDxtAlive.Start();
                else
                    timerKeepDxtAlive.Stop();
                statusStripKeepDxtAlive.Visible = On;
                // Every switch, on or off, resets the count and the bar, so the next session
                // starts with the full allowance.
                m_NumberOfKeepAliveActions = 0;
                toolStripProgressBarKeepDxtAlive.Value = 100;
                // Shows N - 1 ticks of time, 55 s with N = 12, unlike the N used in
                // InitTimeoutStatusBar.
                toolStripLabelKeepDxtAlive.Text = string.Format(BL.AppStrings.appDxtTimeout, (m_KeepAliveInterval * (m_NumberOfSuccessiveKeepAliveActionsAllowed - 1)) / 1000);
            }
        }

        private void FormStartLogger_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops keep-alive requests on every close path, including the Abort close raised by
            // the keep-alive tick itself.
            DxtKeepAliveOn_Off(false);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip and both timers, so disposing it stops and releases
            // them.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The clock timer is enabled here, so it ticks from construction. The keep-alive timer is
        /// only configured here and is started later by DxtKeepAliveOn_Off.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormStartLogger));
            this.dateTimePickerFutureStartTime = new System.Windows.Forms.DateTimePicker();
            this.labelWarning = new System.Windows.Forms.Label();
            this.radioButtonSmartFutureStart = new System.Windows.Forms.RadioButton();
            this.panelDateTimePicker = new System.Windows.Forms.Panel();
            this.dateTimePickerFutureStartDate = new System.Windows.Forms.DateTimePicker();
            this.radioButtonFutureStart = new System.Windows.Forms.RadioButton();
            this.radioButtonImmediateStart = new System.Windows.Forms.RadioButton();
            this.checkBoxSyncClock = new System.Windows.Forms.CheckBox();
            this.groupBoxStartDiver = new System.Windows.Forms.GroupBox();
            this.labelSmartFutureStart = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBoxTimeGoing = new System.Windows.Forms.GroupBox();
            this.labelRProjectTime = new System.Windows.Forms.Label();
            this.labelTProjectTime = new System.Windows.Forms.Label();
            this.labelRDiverTime = new System.Windows.Forms.Label();
            this.labelTDiveTime = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonStart = new System.Windows.Forms.Button();
            this.statusStripKeepDxtAlive = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusWarningImage = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBarKeepDxtAlive = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripLabelKeepDxtAlive = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.timerClockTick = new System.Windows.Forms.Timer(this.components);
            this.timerKeepDxtAlive = new System.Windows.Forms.Timer(this.components);
            this.panelDateTimePicker.SuspendLayout();
            this.groupBoxStartDiver.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBoxTimeGoing.SuspendLayout();
            this.statusStripKeepDxtAlive.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dateTimePickerFutureStartTime
            // 
            resources.ApplyResources(this.dateTimePickerFutureStartTime, "dateTimePickerFutureStartTime");
            this.dateTimePickerFutureStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimePickerFutureStartTime.Name = "dateTimePickerFutureStartTime";
            this.dateTimePickerFutureStartTime.ShowUpDown = true;
            this.toolTip1.SetToolTip(this.dateTimePickerFutureStartTime, resources.GetString("dateTimePickerFutureStartTime.ToolTip"));
            // 
            // labelWarning
            // 
            resources.ApplyResources(this.labelWarning, "labelWarning");
            this.labelWarning.ForeColor = System.Drawing.Color.Red;
            this.labelWarning.Name = "labelWarning";
            this.toolTip1.SetToolTip(this.labelWarning, resources.GetString("labelWarning.ToolTip"));
            // 
            // radioButtonSmartFutureStart
            // 
            resources.ApplyResources(this.radioButtonSmartFutureStart, "radioButtonSmartFutureStart");
            this.radioButtonSmartFutureStart.Name = "radioButtonSmartFutureStart";
            this.toolTip1.SetToolTip(this.radioButtonSmartFutureStart, resources.GetString("radioButtonSmartFutureStart.ToolTip"));
            // 
            // panelDateTimePicker
            // 
            resources.ApplyResources(this.panelDateTimePicker, "panelDateTimePicker");
            this.panelDateTimePicker.Controls.Add(this.dateTimePickerFutureStartTime);
            this.panelDateTimePicker.Controls.Add(this.dateTimePickerFutureStartDate);
            this.panelDateTimePicker.Name = "panelDateTimePicker";
            this.toolTip1.SetToolTip(this.panelDateTimePicker, resources.GetString("panelDateTimePicker.ToolTip"));
            // 
            // dateTimePickerFutureStartDate
            // 
            resources.ApplyResources(this.dateTimePickerFutureStartDate, "dateTimePickerFutureStartDate");
            this.dateTimePickerFutureStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerFutureStartDate.Name = "dateTimePickerFutureStartDate";
            this.toolTip1.SetToolTip(this.dateTimePickerFutureStartDate, resources.GetString("dateTimePickerFutureStartDate.ToolTip"));
            // 
            // radioButtonFutureStart
            // 
            resources.ApplyResources(this.radioButtonFutureStart, "radioButtonFutureStart");
            this.radioButtonFutureStart.Name = "radioButtonFutureStart";
            this.toolTip1.SetToolTip(this.radioButtonFutureStart, resources.GetString("radioButtonFutureStart.ToolTip"));
            this.radioButtonFutureStart.CheckedChanged += new System.EventHandler(this.RadioButtonFutureStart_CheckedChanged);
            // 
            // radioButtonImmediateStart
            // 
            resources.ApplyResources(this.radioButtonImmediateStart, "radioButtonImmediateStart");
            this.radioButtonImmediateStart.Checked = true;
            this.radioButtonImmediateStart.Name = "radioButtonImmediateStart";
            this.radioButtonImmediateStart.TabStop = true;
            this.toolTip1.SetToolTip(this.radioButtonImmediateStart, resources.GetString("radioButtonImmediateStart.ToolTip"));
            // 
            // checkBoxSyncClock
            // 
            resources.ApplyResources(this.checkBoxSyncClock, "checkBoxSyncClock");
            this.checkBoxSyncClock.Name = "checkBoxSyncClock";
            this.toolTip1.SetToolTip(this.checkBoxSyncClock, resources.GetString("checkBoxSyncClock.ToolTip"));
            this.checkBoxSyncClock.CheckedChanged += new System.EventHandler(this.CheckBoxSyncClock_CheckedChanged);
            // 
            // groupBoxStartDiver
            // 
            resources.ApplyResources(this.groupBoxStartDiver, "groupBoxStartDiver");
            this.groupBoxStartDiver.Controls.Add(this.labelSmartFutureStart);
            this.groupBoxStartDiver.Controls.Add(this.radioButtonSmartFutureStart);
            this.groupBoxStartDiver.Controls.Add(this.panelDateTimePicker);
            this.groupBoxStartDiver.Controls.Add(this.radioButtonImmediateStart);
            this.groupBoxStartDiver.Controls.Add(this.radioButtonFutureStart);
            this.groupBoxStartDiver.Name = "groupBoxStartDiver";
            this.groupBoxStartDiver.TabStop = false;
            this.toolTip1.SetToolTip(this.groupBoxStartDiver, resources.GetString("groupBoxStartDiver.ToolTip"));
            // 
            // labelSmartFutureStart
            // 
            resources.ApplyResources(this.labelSmartFutureStart, "labelSmartFutureStart");
            this.labelSmartFutureStart.Name = "labelSmartFutureStart";
            this.toolTip1.SetToolTip(this.labelSmartFutureStart, resources.GetString("labelSmartFutureStart.ToolTip"));
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
            // 
            // groupBoxTimeGoing
            // 
            resources.ApplyResources(this.groupBoxTimeGoing, "groupBoxTimeGoing");
            this.groupBoxTimeGoing.Controls.Add(this.labelRProjectTime);
            this.groupBoxTimeGoing.Controls.Add(this.labelTProjectTime);
            this.groupBoxTimeGoing.Controls.Add(this.labelRDiverTime);
            this.groupBoxTimeGoing.Controls.Add(this.labelTDiveTime);
            this.groupBoxTimeGoing.Name = "groupBoxTimeGoing";
            this.groupBoxTimeGoing.TabStop = false;
            this.toolTip1.SetToolTip(this.groupBoxTimeGoing, resources.GetString("groupBoxTimeGoing.ToolTip"));
            // 
            // labelRProjectTime
            // 
            resources.ApplyResources(this.labelRProjectTime, "labelRProjectTime");
            this.labelRProjectTime.Name = "labelRProjectTime";
            this.toolTip1.SetToolTip(this.labelRProjectTime, resources.GetString("labelRProjectTime.ToolTip"));
            // 
            // labelTProjectTime
            // 
            resources.ApplyResources(this.labelTProjectTime, "labelTProjectTime");
            this.labelTProjectTime.Name = "labelTProjectTime";
            this.toolTip1.SetToolTip(this.labelTProjectTime, resources.GetString("labelTProjectTime.ToolTip"));
            // 
            // labelRDiverTime
            // 
            resources.ApplyResources(this.labelRDiverTime, "labelRDiverTime");
            this.labelRDiverTime.Name = "labelRDiverTime";
            this.toolTip1.SetToolTip(this.labelRDiverTime, resources.GetString("labelRDiverTime.ToolTip"));
            // 
            // labelTDiveTime
            // 
            resources.ApplyResources(this.labelTDiveTime, "labelTDiveTime");
            this.labelTDiveTime.Name = "labelTDiveTime";
            this.toolTip1.SetToolTip(this.labelTDiveTime, resources.GetString("labelTDiveTime.ToolTip"));
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.toolTip1.SetToolTip(this.buttonHelp, resources.GetString("buttonHelp.ToolTip"));
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.ButtonHelp_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.toolTip1.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // buttonStart
            // 
            resources.ApplyResources(this.buttonStart, "buttonStart");
            this.buttonStart.Name = "buttonStart";
            this.toolTip1.SetToolTip(this.buttonStart, resources.GetString("buttonStart.ToolTip"));
            this.buttonStart.Click += new System.EventHandler(this.BtnStart_Click);
            // 
            // statusStripKeepDxtAlive
            // 
            resources.ApplyResources(this.statusStripKeepDxtAlive, "statusStripKeepDxtAlive");
            this.statusStripKeepDxtAlive.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusWarningImage,
            this.toolStripProgressBarKeepDxtAlive,
            this.toolStripLabelKeepDxtAlive});
            this.statusStripKeepDxtAlive.Name = "statusStripKeepDxtAlive";
            this.statusStripKeepDxtAlive.SizingGrip = false;
            this.toolTip1.SetToolTip(this.statusStripKeepDxtAlive, resources.GetString("statusStripKeepDxtAlive.ToolTip"));
            // 
            // toolStripStatusWarningImage
            // 
            resources.ApplyResources(this.toolStripStatusWarningImage, "toolStripStatusWarningImage");
            this.toolStripStatusWarningImage.Name = "toolStripStatusWarningImage";
            // 
            // toolStripProgressBarKeepDxtAlive
            // 
            resources.ApplyResources(this.toolStripProgressBarKeepDxtAlive, "toolStripProgressBarKeepDxtAlive");
            this.toolStripProgressBarKeepDxtAlive.Name = "toolStripProgressBarKeepDxtAlive";
            // 
            // toolStripLabelKeepDxtAlive
            // 
            resources.ApplyResources(this.toolStripLabelKeepDxtAlive, "toolStripLabelKeepDxtAlive");
            this.toolStripLabelKeepDxtAlive.Name = "toolStripLabelKeepDxtAlive";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.buttonStart);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.buttonHelp);
            this.panel1.Name = "panel1";
            this.toolTip1.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // timerClockTick
            // 
            this.timerClockTick.Enabled = true;
            this.timerClockTick.Interval = 1000;
            this.timerClockTick.Tick += new System.EventHandler(this.Timer_Tick);
            // 
            // timerKeepDxtAlive
            // 
            this.timerKeepDxtAlive.Interval = m_KeepAliveInterval;
            this.timerKeepDxtAlive.Tick += new System.EventHandler(this.TimerKeepDxtAlive_Tick);
            // 
            // FormStartLogger
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBoxTimeGoing);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.groupBoxStartDiver);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.checkBoxSyncClock);
            this.Controls.Add(this.statusStripKeepDxtAlive);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormStartLogger";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormStartLogger_FormClosing);
            this.Load += new System.EventHandler(this.FormStartLogger_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormStartLogger_KeyDown);
            this.panelDateTimePicker.ResumeLayout(false);
            this.groupBoxStartDiver.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBoxTimeGoing.ResumeLayout(false);
            this.groupBoxTimeGoing.PerformLayout();
            this.statusStripKeepDxtAlive.ResumeLayout(false);
            this.statusStripKeepDxtAlive.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
