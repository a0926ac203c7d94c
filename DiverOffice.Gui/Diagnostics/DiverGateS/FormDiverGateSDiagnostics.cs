/*
 * Runs a diagnostic session against a DiverGate gateway from a fixed, topmost dialog and shows the
 * results on three tabs and in a grid of OK and warning rows. Start opens the chosen serial port
 * at 115200 baud, creates a DiverGateComInterpreterSession and reads the gateway settings through
 * the DxtController instance on the UI thread, then collects data on a thread-pool thread. Bytes
 * that arrive on the port are passed to the session on the port's event thread. The session's
 * property changes are marshalled to the UI thread, where they fill labels and add result rows,
 * and a catch-up loop steps through scanning, downloading, uploading and done. When collection
 * returns, the session is finished, the port is closed and a log of the result rows plus the raw
 * serial lines is written to the project folder. One DataTable of results feeds the grid, the log
 * writer and the final warning count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using DiverOffice.BL;

using Timer = System.Windows.Forms.Timer;

namespace DiverOffice.Gui.Diagnostics.DiverGateS
{
    /// <summary>
    /// DiverGate-S diagnostics screen.
    /// </summary>
    public class FormDiverGateSDiagnostics : Form
    {
        #region FIELDS

        /// <summary>
        /// Minimum width in pixels for tool strip buttons; ResizeToolStripButtons gives narrower
        /// buttons exactly this width.
        /// </summary>
        private const int MIN_WIDTH_BUTTON = 60;

        /// <summary>
        /// True from GetDiagnosticData until StopGettingDiagnosticData or ResetParameterValues
        /// clears it. While true a second Start click is ignored and closing the form asks for
        /// confirmation.
        /// </summary>
        private bool _running;

        /// <summary>
        /// Session of the current run. While it is null the serial handler drops incoming data and
        /// queued property changes are ignored. ResetParameterValues unsubscribes from it and
        /// clears it; StopGettingDiagnosticData leaves it set so the log can still read its lines.
        /// </summary>
        private DiverGateComInterpreterSession _currentSession = null;

        /// <summary>
        /// Port of the current run. InitSerialPort creates and opens it only when none is held;
        /// StopGettingDiagnosticData and ResetParameterValues close it and set it back to null.
        /// </summary>
        private SerialPort _diagnosticSerialConnection = null;

        /// <summary>
        /// Set by the serial handler as soon as any data event arrives while a session exists.
        /// GetDiverGateSettings aborts the run when it is still false after the serial number was
        /// read, so a wrong port choice is caught there.
        /// </summary>
        private bool _receivedDiagnosticInformation = false;

        /// <summary>
        /// First session state the catch-up loop has not yet handled. It only moves forward within
        /// a session, so the step of each state runs at most once per run.
        /// </summary>
        private DiverGateComInterpreterSession.State _lastProcessedState = DiverGateComInterpreterSession.State.Initial;

        /// <summary>
        /// Writes the elapsed time into the overall progress label every 500 ms once the gateway
        /// has answered; StopGettingDiagnosticData stops it.
        /// </summary>
        private readonly Timer _elapsedTimer = new Timer();

        /// <summary>
        /// UTC moment the DXT scan started; read by each tick of the scan countdown.
        /// </summary>
        private DateTime _scanStarted;

        /// <summary>
        /// Countdown timer for the DXT scan. It is created in the ScanningForDxts step and stopped
        /// and cleared in the CollectingData step or by ResetParameterValues.
        /// </summary>
        private Timer _scanTimer = null;

        /// <summary>
        /// Length of the countdown in seconds. ResetParameterValues puts it back to 30, and
        /// GetDiverGateSettings replaces it with the gateway's wake-up session duration when
        /// short-range settings were read.
        /// </summary>
        private int _wakeUpSessionDurationInSeconds = 30;

        /// <summary>
        /// One row per checked item with status image, description and message. The grid shows a
        /// filtered view of it, SaveDiverGateSettings writes every row, and OpenLogFileFolder
        /// counts its warnings to choose the final message.
        /// </summary>
        private DataTable m_dataTableScanResults = null;

        /// <summary>
        /// Set once a gateway answered with settings. On an idle close it triggers the deep-sleep
        /// prompt and is cleared at that point.
        /// </summary>
        private bool m_connectedToDiverGate = false;

        /// <summary>
        /// Holds the tab header icons; SetImages fills it and hands it to the tab control.
        /// </summary>
        private readonly ImageList imageListTabControl = new ImageList();

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton buttonStartScan;
        private System.Windows.Forms.Label labelSimState;
        private System.Windows.Forms.ListBox listScannedDxts;
        private System.Windows.Forms.Label labelSimStateValue;
        private System.Windows.Forms.Label labelDaemonAddress;
        private System.Windows.Forms.Label labelFtpAddress;
        private System.Windows.Forms.Label labelDaemonAddressValue;
        private System.Windows.Forms.Label labelFtpAddressValue;
        private System.Windows.Forms.Label labelSuccessfulDataDownloads;
        private System.Windows.Forms.Label labelAmountOfDataCollectedValue;
        private System.Windows.Forms.Label labelAmountOfDataCollected;
        private System.Windows.Forms.Label labelSuccessfulDataDownloadsValue;
        private System.Windows.Forms.Label labelNumberOfDxtFilesUploadedValue;
        private System.Windows.Forms.Label labelNumberOfDxtFilesUploaded;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelSerialNoValue;
        private System.Windows.Forms.Label labelSerialNo;
        private System.Windows.Forms.Label labelFirmwareVersionValue;
        private System.Windows.Forms.Label labelFirmwareVersion;
        private System.Windows.Forms.Label labelNetworkIdValue;
        private System.Windows.Forms.Label labelNetworkId;
        private System.Windows.Forms.Label labelNextSessionValue;
        private System.Windows.Forms.Label labelNextSession;
        private System.Windows.Forms.Label labelWakeUpIntervalValue;
        private System.Windows.Forms.Label labelWakeUpInterval;
        private System.Windows.Forms.Label labelNumberOfDxtsFoundValue;
        private System.Windows.Forms.Label labelNumberOfDxtsFound;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label labelNumberOfLogFilesUploaded;
        private System.Windows.Forms.Label labelNumberOfLogFilesUploadedValue;
        private System.Windows.Forms.Label labelDateTimeValue;
        private System.Windows.Forms.Label labelDateTime;
        private System.Windows.Forms.ComboBox diagnosticComsPorts;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label labelProjectNameValue;
        private System.Windows.Forms.Label labelProjectName;
        private System.Windows.Forms.Label labelProvider;
        private System.Windows.Forms.Label labelProviderValue;
        private System.Windows.Forms.Label labelSignalStrength;
        private System.Windows.Forms.Label labelSignalStrengthValue;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusDetailedProgress;
        private System.Windows.Forms.DataGridView dataGridViewScanResults;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusOverallProgress;
        private System.Windows.Forms.TabControl tabControlDiverGateSettings;
        private System.Windows.Forms.TabPage tabPageDiverGateSettings;
        private System.Windows.Forms.TabPage tabPageDxtScan;
        private System.Windows.Forms.TabPage tabPageDataTransfer;
        private System.Windows.Forms.DataGridViewImageColumn status;
        private System.Windows.Forms.DataGridViewTextBoxColumn description;
        private System.Windows.Forms.DataGridViewTextBoxColumn message;

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// The order matters: the table must exist before the grid binds to it and before the view
        /// filter is set, and ResetParameterValues runs last so every value label starts at "-" and
        /// the status labels start hidden.
        /// </summary>
        public FormDiverGateSDiagnostics()
        {
            // Creates every control that the steps below configure.
            InitializeComponent();

            SetImages();
            ResizeToolStripButtons();
            CreateDataTableScanResults();
            InitDataGridViewScanResults();

            // Bound to the DefaultView, so the grid shows only rows with a message. Rows added as
            // OK never set message. The saved log walks Rows directly and so includes every row.
            m_dataTableScanResults.DefaultView.RowFilter = "message <> ''";

            PopulateComboBoxSerialPorts();

            // Leaves the form idle: no port, no session, "-" in each value label and the status
            // labels hidden.
            ResetParameterValues();
        }

        /// <summary>
        /// Win32 import used only by OpenNotepad to change the Z-order of the Notepad window.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowPos", SetLastError = true)]
        static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y,
            int cx, int cy, int uFlags);

        #endregion

        #region METHODS

        #region PRIVATE

        /// <summary>
        /// Sets the start button image, replacing the one assigned in InitializeComponent, and
        /// fills the tab image list. The add order fixes the index that each tab ImageIndex refers
        /// to.
        /// </summary>
        private void SetImages()
        {
            // Toolstrip buttons
            this.buttonStartScan.Image = Properties.Resources.StartDiver32;

            // ImageList for TabControl
            this.imageListTabControl.Images.Add(Properties.Resources.OK16);
            // Index 0 is the OK image and index 1 the Warning image for tab ImageIndex. -1 shows
            // no image.
            this.imageListTabControl.Images.Add(Properties.Resources.Warning16);
            this.tabControlDiverGateSettings.ImageList = this.imageListTabControl;
        }

        /// <summary>
        /// Both images an text in a ToolStripButton can now be correctly centered. Size is now based upon the window size and the current project language.
        /// </summary>
        private void ResizeToolStripButtons()
        {
            // AutoSize is switched on first so each item measures its own content; only buttons
            // that come out too narrow are then given a fixed width.
            foreach (ToolStripItem t in this.toolStrip.Items)
            {
                t.AutoSize = true;
                // The exact type name is matched, so subclasses of ToolStripButton are not
                // resized.
                if (t.GetType().Name == "ToolStripButton")
                {
                    // Buttons narrower than 60 px get a fixed 60 px width and keep their height.
                    if (t.Size.Width < MIN_WIDTH_BUTTON)
                    {
                        // AutoSize has to be off before Size is set, otherwise layout would size
                        // the button from its content again.
                        t.AutoSize = false;
                        int height = t.Size.Height;
                        t.Size = new Size(MIN_WIDTH_BUTTON, height);
                    }
                }
            }
        }

        /// <summary>
        /// The column names are used as strings by the grid's DataPropertyName settings, the view
        /// RowFilter, the warning Select in OpenLogFileFolder and
        /// AddScanResultToDataTableScanResults, so a rename has to change all of them together.
        /// </summary>
        private void CreateDataTableScanResults()
        {
            this.m_dataTableScanResults = new System.Data.DataTable();

            // Column order matters as well: SaveDiverGateSettings reads ItemArray index 1 as
            // description and index 2 as message.
            this.m_dataTableScanResults.Columns.Add("status", typeof(Image));
            this.m_dataTableScanResults.Columns.Add("description", typeof(string));
            this.m_dataTableScanResults.Columns.Add("message", typeof(string));
        }

        /// <summary>
        /// Binds the grid to the result table and sets its look. The designer columns pick their
        /// values by DataPropertyName, and the alternating light blue rows and full-row selection
        /// apply to the filtered view.
        /// </summary>
        private void InitDataGridViewScanResults()
        {
            this.dataGridViewScanResults.DataSource = this.m_dataTableScanResults;

            // Rows grow in height to fit wrapped message text, which together with the wrap mode
            // keeps long warning messages readable.
            this.dataGridViewScanResults.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewScanResults.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridViewScanResults.AlternatingRowsDefaultCellStyle.BackColor = Color.LightBlue;
            this.dataGridViewScanResults.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            this.dataGridViewScanResults.RowsDefaultCellStyle.Padding = new Padding(5, 2, 0, 2);
        }

        /// <summary>
        /// Rebuilds the port list from the names the system reports at this moment, so calling it
        /// again picks up ports added since the form opened.
        /// </summary>
        public void PopulateComboBoxSerialPorts()
        {
            this.diagnosticComsPorts.Items.Clear();
            // The text is cleared as well, since the box can still show an earlier name;
            // InitSerialPort only looks at SelectedItem.
            diagnosticComsPorts.Text = "";

            // The names are listed in the order GetPortNames returns them, so the item preselected
            // below is not necessarily the lowest port number.
            foreach (string portName in SerialPort.GetPortNames())
            {
                this.diagnosticComsPorts.Items.Add(portName);
            }

            // The first port is preselected. With no ports the selection stays empty, which
            // InitSerialPort handles.
            if (this.diagnosticComsPorts.Items.Count > 0)
            {
                this.diagnosticComsPorts.SelectedItem = this.diagnosticComsPorts.Items[0];
            }
        }

        /// <summary>
        /// Closing goes through OnFormClosing, which may ask for confirmation and cancel the close.
        /// </summary>
        private void ButtonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ButtonStartScan_Click(object sender, EventArgs e)
        {
            // Ignore clicks while a session is running.
            if (_running)
            {
                return;
            }

            // The wait cursor covers the settings read in GetDiverGateSettings, which runs on the
            // UI thread and blocks it until all reads return.
            Cursor.Current = Cursors.WaitCursor;

            // ResetParameterValues does not touch the table, so this is the only place old result
            // rows are removed before a new run.
            this.m_dataTableScanResults.Rows.Clear();

            // Resets everything, which also closes any open port. It disables start and port
            // selection during the run and shows the status labels.
            InitDiagnosticsWindow(false);

            // On failure, re-enable the controls so another attempt can be made.
            if (!InitSerialPort())
            {
                InitDiagnosticsWindow(true);
                return;
            }

            // Reached only with an open port. GetDiagnosticData sets _running itself, so a failed
            // start above leaves it false.
            GetDiagnosticData();
        }

        /// <summary>
        /// Returns the form to its idle state: releases the port and session, hides and empties the
        /// status labels, clears tab icons and value labels, stops the scan timer and restores the
        /// default scan duration. It leaves the result table, the elapsed timer and the enabled
        /// state of the controls as they are.
        /// </summary>
        private void ResetParameterValues()
        {
            if (_diagnosticSerialConnection != null)
            {
                // Unsubscribe before closing so no DataReceived callback reaches a port that is
                // being discarded.
                _diagnosticSerialConnection.DataReceived -= OnDiagnosticSerialPortDataReceived;
                _diagnosticSerialConnection.Close();
                _diagnosticSerialConnection = null;
            }

            // Cleared so the check in GetDiverGateSettings only sees data from the next session.
            _receivedDiagnosticInformation = false;

            if (_currentSession != null)
            {
                // Detached so late changes from the old session no longer reach the labels.
                _currentSession.PropertyChanged -= OnDiverGateComInterpreterSessionPropertyChanged;
            }

            // Reset so the state catch-up loop starts from the beginning in the next session.
            _lastProcessedState = DiverGateComInterpreterSession.State.Initial;
            _currentSession = null;

            // Hidden here; InitDiagnosticsWindow may show them again right after this call.
            ClearToolStripProgressBars(false);

            // ----------------------- Tabs ------------------------
            this.tabPageDxtScan.ImageIndex = -1;
            this.tabPageDataTransfer.ImageIndex = -1;
            this.tabPageDiverGateSettings.ImageIndex = -1;
            // ---------------- Tab 1 DiverGate settings -----------
            labelSerialNoValue.Text = "-";
            labelFirmwareVersionValue.Text = "-";
            labelFtpAddressValue.Text = "-";
            labelProjectNameValue.Text = "-";
            labelDaemonAddressValue.Text = "-";
            labelNetworkIdValue.Text = "-";
            labelWakeUpIntervalValue.Text = "-";
            labelDateTimeValue.Text = "-";
            labelNextSessionValue.Text = "-";
            // ---------------- Tab 2 DxtScan ----------------------
            labelNumberOfDxtsFoundValue.Text = "-";
            // Emptied so the CollectingData step of the next run cannot list DXTs from this one in
            // its suffix.
            listScannedDxts.Items.Clear();
            labelSuccessfulDataDownloadsValue.Text = "-";
            labelAmountOfDataCollectedValue.Text = "-";
            // ---------------- Tab 3 DataTransfer -----------------
            labelSimStateValue.Text = "-";
            labelProviderValue.Text = "-";
            labelSignalStrengthValue.Text = "-";
            labelNumberOfDxtFilesUploadedValue.Text = "-";
            labelNumberOfLogFilesUploadedValue.Text = "-";

            // Cleared here too, so any reset unlocks the Start click and lets the form close
            // without confirmation.
            _running = false;

            // The scan timer is stopped and dropped so the next ScanningForDxts step creates a
            // fresh one; that step only creates a timer while the field is null.
            if (_scanTimer != null)
            {
                if (_scanTimer.Enabled)
                {
                    _scanTimer.Stop();
                }

                _scanTimer = null;
            }

            // Default scan duration. GetDiverGateSettings replaces it when the gateway reports its
            // own.
            _wakeUpSessionDurationInSeconds = 30;
        }

        /// <summary>
        /// Resets the form and sets the start button and port list to the given state. False locks
        /// them and shows the status labels at the start of a run; true unlocks them and hides the
        /// labels after a failed start. Both cases return to the settings tab.
        /// </summary>
        private void InitDiagnosticsWindow(bool enable)
        {
            ResetParameterValues();

            this.buttonStartScan.Enabled = enable;
            this.diagnosticComsPorts.Enabled = enable;

            // Status labels are visible only while controls are disabled, i.e. during a run.
            ClearToolStripProgressBars(!enable);

            this.tabControlDiverGateSettings.SelectedTab = this.tabPageDiverGateSettings;
        }

        /// <summary>
        /// Shows the time since the gateway answered in the overall progress label. The start time
        /// is captured by the tick handler, so counting begins at the moment of this call.
        /// </summary>
        private void StartElapsedTimer()
        {
            // UTC keeps the elapsed time free of daylight-saving jumps. Example: 125 s shows
            // "2:05".
            DateTime startTime = DateTime.UtcNow;

            _elapsedTimer.Interval = 500;
            _elapsedTimer.Tick += (sender, args) =>
            {
                TimeSpan elapsed = DateTime.UtcNow - startTime;
                string formattedElapsed = $"{elapsed.Minutes}:{elapsed.Seconds.ToString().PadLeft(2, '0')}";

                // Windows Forms timers tick on the UI thread, so the label is set directly without
                // marshalling.
                this.toolStripStatusOverallProgress.Text = String.Join(" ", AppStrings.msgElapsedTime, formattedElapsed);
            };

            _elapsedTimer.Start();
        }

        /// <summary>
        /// Checks the port selection and opens a port when none is held. It returns false after
        /// telling the user why (no selection, no ports or an open error), and true when a port is
        /// ready for the session.
        /// </summary>
        private bool InitSerialPort()
        {
            int portCount = diagnosticComsPorts.Items.Count;
            string selectedSerialPort = diagnosticComsPorts.SelectedItem as string;

            // Ports exist but none is selected; ask the user to choose one.
            if (string.IsNullOrEmpty(selectedSerialPort) && portCount > 0)
            {
                MessageBox.Show(AppStrings.msgDGDiagnosticSelectCOMPort, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }

            // No serial ports at all; show the connection help and abort.
            if (portCount == 0)
            {
                FormDiverGateSDiagnosticsConnectionInformation conInfo = new FormDiverGateSDiagnosticsConnectionInformation();
                conInfo.ShowDialog(this);
                // Closes any port and unlocks the controls; the caller then also resets the window
                // with the controls enabled.
                StopGettingDiagnosticData();
                return false;
            }

            // A held port would be reused as it is; after the reset in ButtonStartScan_Click the
            // field is null here, so each run opens a new port.
            if (_diagnosticSerialConnection == null)
            {
                SerialPort port = new SerialPort(selectedSerialPort)
                {
                    BaudRate = 115200,
                    StopBits = StopBits.One,
                    DataBits = 8,
                    Parity = Parity.None,
                    Handshake = Handshake.None
                };
                try
                {
                    port.Open();
                }
                catch (Exception ex) when (ex is UnauthorizedAccessException || ex is IOException)
                {
                    // Disposed because the failed port is not stored anywhere; the error text from
                    // the exception is shown to the user as is.
                    port.Dispose();
                    MessageBox.Show(ex.Message, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return false;
                }

                // DataReceived is raised on a secondary thread, not the UI thread.
                port.DataReceived += OnDiagnosticSerialPortDataReceived;
                // Stored only after a successful open and with the handler attached, so
                // ResetParameterValues and StopGettingDiagnosticData find a port they can close.
                _diagnosticSerialConnection = port;
            }

            return true;
        }

        /// <summary>
        /// Starts the run proper. It creates the session, reads the settings synchronously and,
        /// when they succeed, switches to the scan tab and runs data collection on a pool thread.
        /// The completion step on the UI thread finishes the session, closes the port and saves the
        /// log.
        /// </summary>
        private void GetDiagnosticData()
        {
            _running = true;

            // The session must exist and be subscribed before the settings are read. The serial
            // handler drops data while _currentSession is null, and GetDiverGateSettings requires
            // that data has already arrived.
            _currentSession = new DiverGateComInterpreterSession();
            _currentSession.PropertyChanged += OnDiverGateComInterpreterSessionPropertyChanged;

            DxtController dxtController = DxtController.GetInstance();
            dxtController.DiverGateExitDataMode();

            // On false, GetDiverGateSettings has already shown the connection help and stopped the
            // run, so nothing else remains to undo here.
            if (GetDiverGateSettings(dxtController))
            {
                this.tabControlDiverGateSettings.SelectedTab = this.tabPageDxtScan;

                // Data collection blocks, so it runs on the thread pool to keep the window
                // responsive. The completion steps are marshalled back to the UI thread.
                ThreadPool.QueueUserWorkItem(state =>
                {
                    // Blocks this pool thread until collection returns. Meanwhile the port handler
                    // keeps feeding serial data to the session, which updates the form through its
                    // property changes.
                    dxtController.GetDxtDataDiverGate();

                    try
                    {
                        // BeginInvoke queues the completion on the UI thread and returns, so the
                        // pool thread ends straight away.
                        this.BeginInvoke((MethodInvoker)(() =>
                        {
                            // Order: finish the session, then close the port so no more lines arrive,
                            // then write the log from the session's lines.
                            _currentSession.Finish();

                            StopGettingDiagnosticData();

                            // Runs after the session is finished and the port closed, so the
                            // result table and the session lines are both final when written.
                            SaveCollectedData();
                        }));
                    }
                    catch (ObjectDisposedException)
                    {
                        // The window has already been closed.
                    }
                    catch (InvalidOperationException)
                    {
                        // The window handle no longer exists.
                    }
                });
            }
        }

        /// <summary>
        /// Reads each gateway setting through the controller, fills the settings labels and adds
        /// one result row per setting with its warning rule. It returns false, after showing the
        /// connection help and stopping the run, when no serial number comes back or no diagnostic
        /// data has arrived; otherwise it returns true.
        /// </summary>
        private bool GetDiverGateSettings(DxtController dxtController)
        {
            string serialNumber = dxtController.GetSerialNumberDiverGate();
            if (string.IsNullOrEmpty(serialNumber))
            {
                FormDiverGateSDiagnosticsConnectionInformation conInfo = new FormDiverGateSDiagnosticsConnectionInformation();
                conInfo.ShowDialog(this);
                // Closes the port and unlocks the controls so the user can pick another port and
                // try again.
                StopGettingDiagnosticData();
                return false;
            }

            // The serial number came back, but nothing has arrived on the diagnostics port since
            // the session started. Treat this as not connected and abort.
            if (!_receivedDiagnosticInformation)
            {
                FormDiverGateSDiagnosticsConnectionInformation conInfo = new FormDiverGateSDiagnosticsConnectionInformation();
                conInfo.ShowDialog(this);
                StopGettingDiagnosticData();
                return false;
            }

            // Marks that a gateway answered, so closing offers to send it to deep sleep.
            m_connectedToDiverGate = true;

            // Started only once the gateway is confirmed, so the elapsed time counts from here and
            // not from the button click.
            StartElapsedTimer();

            labelSerialNoValue.Text = serialNumber;
            // Rows passed false store no message, so they stay hidden in the grid but appear in
            // the saved log.
            AddScanResultToDataTableScanResults(false, labelSerialNo.Text, serialNumber, "");

            DxtController.DiverGateType diverGateType = default(DxtController.DiverGateType);
            string firmwareVersion = dxtController.GetFirmwareVersionDiverGate(ref diverGateType);
            labelFirmwareVersionValue.Text = firmwareVersion;
            AddScanResultToDataTableScanResults(false, labelFirmwareVersion.Text, firmwareVersion, "");

            // The result can be null; both the FTP address and the project name then stay empty.
            FtpParameters ftpParameters = dxtController.GetFtpParametersDiverGate();

            string ftpAddress = String.Empty;
            string projectName = String.Empty;
            if (ftpParameters != null)
            {
                ftpAddress = ftpParameters.Host;

                if (!String.IsNullOrWhiteSpace(ftpParameters.Path))
                {
                    // The folder path (optional)
                    string[] pathSplit = ftpParameters.Path.Replace('/', '\\').Trim('\\').Split('\\');
                    // The first path segment becomes the project name. Example: "/proj/data/"
                    // turns into "\proj\data\", is trimmed to "proj\data" and split, giving
                    // "proj".
                    if (pathSplit.Length > 0 && !String.IsNullOrWhiteSpace(pathSplit[0]))
                        projectName = pathSplit[0];
                }
            }
            labelFtpAddressValue.Text = ftpAddress;
            // An empty FTP host makes this row a warning; the message is stored only in that case.
            var ftpAddressEmpty = String.IsNullOrEmpty(ftpAddress);
            AddScanResultToDataTableScanResults(ftpAddressEmpty, labelFtpAddress.Text, ftpAddress, AppStrings.msgDGDiagnosticFtpAddressEmpty);

            labelProjectNameValue.Text = projectName;
            // The project name row is always an OK row, even when the name is empty.
            AddScanResultToDataTableScanResults(false, labelProjectName.Text, projectName, "");

            string tcpAddress = dxtController.GetTcpAddressDiverGate();
            labelDaemonAddressValue.Text = tcpAddress;
            // The flag compares case-insensitively, but the message choice below uses an exact
            // compare. The message is stored only when the flag is set, so a difference in case
            // alone gives no warning. Empty FTP and daemon addresses flag with the "daemon empty"
            // message.
            var tcpAddressDiffers = String.IsNullOrEmpty(tcpAddress) || !ftpAddress.Equals(tcpAddress, StringComparison.InvariantCultureIgnoreCase);
            var addressErrorMessage = "";
            // The label was set to tcpAddress just above, so this tests the same value.
            if (string.IsNullOrEmpty(labelDaemonAddressValue.Text))
            {
                addressErrorMessage = AppStrings.msgDGDiagnosticDaemonAddressEmpty;
            }
            else if (tcpAddress != ftpAddress)
            {
                addressErrorMessage = AppStrings.msgDGDiagnosticDaemonAddressDoesNotMatchTheFtpAddress;
            }
            AddScanResultToDataTableScanResults(tcpAddressDiffers, labelDaemonAddress.Text, tcpAddress, addressErrorMessage);

            var diverGateSettings = dxtController.GetDiverGateShortRangeParameters();
            // A default struct means the short-range read gave nothing. The wake-up duration then
            // stays at 30 seconds for the scan countdown.
            if (!diverGateSettings.Equals(default(DxtController.DiverGateMSettings)))
            {
                // The controller formats the id byte; the same text goes to the label and to the
                // row.
                labelNetworkIdValue.Text = DxtController.NetworkIdByteToString(diverGateSettings.NetworkId);
                AddScanResultToDataTableScanResults(false, labelNetworkId.Text, DxtController.NetworkIdByteToString(diverGateSettings.NetworkId), "");

                // Drives the scan countdown shown in the status bar.
                _wakeUpSessionDurationInSeconds = diverGateSettings.WakeupSessionDuration;
            }
            else
            {
                AddScanResultToDataTableScanResults(true, labelNetworkId.Text, "-", "-");
            }

            WakeupParameters wuParams = dxtController.GetWakeupParametersDiverGate();

            string wuStartTime = "";
            bool hasNextSessionError = false;
            bool hasWakeupError = wuParams == null;
            if (!hasWakeupError)
            {
                // Interval shown as "DD HH:MM", e.g. 1 day 6 h 30 min gives "01 06:30". More than
                // 99 days shows extra digits.
                labelWakeUpIntervalValue.Text = $"{wuParams.Interval.Days.ToString().PadLeft(2, '0')} {wuParams.Interval.Hours.ToString().PadLeft(2, '0')}:{wuParams.Interval.Minutes.ToString().PadLeft(2, '0')}";
                // Formatted as day-month-year with 24-hour time; the same text is reused for the
                // next-session row.
                wuStartTime = wuParams.StartTime.ToString("dd-MM-yyyy HH:mm");
                labelNextSessionValue.Text = wuStartTime;

                hasNextSessionError = wuParams.StartTime.Year == 2010;
            }

            // When no wake-up parameters were read, the label still holds its reset "-".
            AddScanResultToDataTableScanResults(hasWakeupError, labelWakeUpInterval.Text, labelWakeUpIntervalValue.Text, "-");
            // A null result leaves the date row with empty text and no warning, and skips the
            // next-session clock comparison.
            DateTime? dateTime = dxtController.GetDateTimeDiverGate();
            string actualDatetime = "";
            bool hasDateTimeError = false;
            if (dateTime != null)
            {
                actualDatetime = dateTime.Value.ToString("dd-MM-yyyy HH:mm");
                labelDateTimeValue.Text = actualDatetime;

                hasDateTimeError = dateTime.Value.Year == 2010;

                if (wuParams != null)
                {
                    // The next session is also flagged when it lies before the gateway's own
                    // clock.
                    hasNextSessionError = hasNextSessionError || wuParams.StartTime < dateTime;
                }
            }

            // Without wake-up parameters the next-session row is an OK row with an empty value.
            AddScanResultToDataTableScanResults(hasNextSessionError, labelNextSession.Text, wuStartTime, AppStrings.msgDGDiagnosticNextSessionErrorMsg);
            AddScanResultToDataTableScanResults(hasDateTimeError, labelDateTime.Text, actualDatetime, AppStrings.msgDGDiagnosticActualDatetimeErrorMsg);

            return true;
        }

        /// <summary>
        /// Ends a run from any point: closes the port, stops the elapsed timer, clears _running,
        /// hides the status labels and unlocks Start and the port list. It leaves the session and
        /// the value labels as they are, so the results stay on screen and SaveCollectedData can
        /// still read the session lines.
        /// </summary>
        private void StopGettingDiagnosticData()
        {
            if (_diagnosticSerialConnection != null)
            {
                if (_diagnosticSerialConnection.IsOpen)
                {
                    // Once the port is closed the serial handler's IsOpen check drops any further
                    // data.
                    _diagnosticSerialConnection.Close();
                }

                _diagnosticSerialConnection = null;
            }

            if (_elapsedTimer != null && _elapsedTimer.Enabled)
            {
                _elapsedTimer.Stop();
            }

            _running = false;

            ClearToolStripProgressBars(false);
            this.diagnosticComsPorts.Enabled = true;
            this.buttonStartScan.Enabled = true;
        }

        /// <summary>
        /// Appends one result row: a warning image and message when showWarning is set, otherwise
        /// an OK image and no message. The description is the label text and the result joined by a
        /// space, so a label "Serial number" with result "X" gives "Serial number X".
        /// </summary>
        private void AddScanResultToDataTableScanResults(bool showWarning, string textLabel, string textResult, string message)
        {
            DataRow row = this.m_dataTableScanResults.NewRow();

            if (showWarning)
            {
                row["status"] = Properties.Resources.Warning16;
                // An empty warning message is stored as "-". OpenLogFileFolder counts only rows
                // whose message differs from "-", so such warnings do not change the final
                // verdict.
                row["message"] = (message == "") ? "-" : message;
            }
            else
            {
                // No message is set, so the cell stays null and the warning Select in
                // OpenLogFileFolder skips this row as well, since a null compares to no value in
                // the filter.
                row["status"] = Properties.Resources.OK16;
            }

            row["description"] = String.Join(" ", textLabel, textResult);

            this.m_dataTableScanResults.Rows.Add(row);

            // Update and Refresh repaint the grid at once, which matters while rows are added
            // during the blocking settings read on the UI thread.
            this.dataGridViewScanResults.Update();
            this.dataGridViewScanResults.Refresh();
        }
        #endregion

        #region EVENTS

        /// <summary>
        /// Runs on the port's event thread. It reads what is buffered at that moment and passes it
        /// as ASCII text to the session, which splits it into lines and raises property changes.
        /// </summary>
        private void OnDiagnosticSerialPortDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Port data is discarded until a session exists.
            if (_currentSession == null)
            {
                return;
            }

            SerialPort port = sender as SerialPort;
            if (port == null || !port.IsOpen)
            {
                return;
            }

            // The buffer is sized to the count reported now; bytes arriving after this read are
            // handled by a later event.
            int count = port.BytesToRead;

            // Gets reset on error
            if (count == -1)
            {
                return;
            }

            // Set before the read, so even an event with nothing to read counts as received data
            // for the connection check.
            _receivedDiagnosticInformation = true;

            byte[] buffer = new byte[count];

            // A read can return fewer bytes than were reported; only those are interpreted.
            int read = port.Read(buffer, 0, buffer.Length);

            // Chunks arrive at arbitrary boundaries, so Interpret receives fragments rather than
            // whole lines. ASCII decoding turns bytes above 127 into '?'.
            _currentSession.Interpret(Encoding.ASCII.GetString(buffer, 0, read));
        }

        /// <summary>
        /// Maps each session property change to labels and result rows on the UI thread. Most cases
        /// only refresh a label; SimProvider, GprsSignalStrength and the CurrentState steps also
        /// add result rows, and CurrentState drives the status text, the scan countdown and the tab
        /// switches.
        /// </summary>
        private void OnDiverGateComInterpreterSessionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Interpret runs on the SerialPort event thread, so property changes can arrive off
            // the UI thread. BeginInvoke re-enters on the UI thread without blocking the serial
            // reader.
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)(() =>
                {
                    OnDiverGateComInterpreterSessionPropertyChanged(sender, e);
                }));
                return;
            }

            // A queued call can run after ResetParameterValues has dropped the session.
            if (_currentSession == null)
            {
                return;
            }

            DiverGateComInterpreterSession session = _currentSession;
            switch (e.PropertyName)
            {
                case nameof(session.SimState):              // 0 Sim State
                    labelSimStateValue.Text = session.SimState.ToString();
                    break;

                case nameof(session.SimProvider):           // 1 Sim Provider
                    // Example: 2 successful retrievals with 3 found DXTs make the download row
                    // below a warning; 3 of 3 does not.
                    labelProviderValue.Text = session.SimProvider;

                    // Arrival of the provider is the point where the data collection rows are
                    // added. They take the label texts as they stand at that moment.
                    AddScanResultToDataTableScanResults(session.NumberOfSuccessfullDataRetrievals != session.FoundDxts.Count, labelSuccessfulDataDownloads.Text, labelSuccessfulDataDownloadsValue.Text, AppStrings.msgDGDiagnosticUnsuccessfullDataCollections);
                    AddScanResultToDataTableScanResults(false, labelAmountOfDataCollected.Text, labelAmountOfDataCollectedValue.Text, "");
                    // The provider counts as missing when its label still shows "-".
                    AddScanResultToDataTableScanResults(labelProviderValue.Text == "-", labelProvider.Text, labelProviderValue.Text, "");
                    break;

                case nameof(session.GprsSignalStrength): // 2 GPRS Signalstrength
                    int? signalStrength = session.GprsSignalStrength;
                    if (signalStrength == null)
                    {
                        this.labelSignalStrengthValue.Text = "-";
                    }
                    else
                    {
                        // A value maps to a quality text and adds one signal row; a null only
                        // resets the label and adds no row.
                        QualifySignalStrength(signalStrength);
                    }                  
                    break;

                case nameof(session.CurrentState): // 5 Current State
                    // Catch-up loop: each state from the last handled one up to the current one
                    // runs its step exactly once, even if the session jumped past some. This
                    // relies on the State enum being declared in session order. Example: last
                    // handled ScanningForDxts, current Uploading… runs Scanning, CollectingData
                    // and Uploading, and leaves _lastProcessedState one past Uploading.
                    while (_lastProcessedState <= session.CurrentState)
                    {
                        switch (_lastProcessedState)
                        {
                            case DiverGateComInterpreterSession.State.ScanningForDxts:
                                // Started once per scan. The CollectingData step stops it and
                                // nulls it.
                                if (_scanTimer == null)
                                {
                                    _scanStarted = DateTime.UtcNow;
                                    _scanTimer = new Timer { Interval = 500 };
                                    _scanTimer.Tick += (object s, EventArgs args) =>
                                    {
                                        TimeSpan elapsed = DateTime.UtcNow - _scanStarted;
                                        // Countdown clamped at zero and truncated. Example:
                                        // duration 30, elapsed 12.4 s gives 17.
                                        int seconds = (int)Math.Max(0d, _wakeUpSessionDurationInSeconds - elapsed.TotalSeconds);

                                        this.toolStripStatusDetailedProgress.Text = string.Format(AppStrings.appDxtScanRemainingTime, seconds.ToString());
                                    };
                                    _scanTimer.Start();
                                }

                                break;

                            case DiverGateComInterpreterSession.State.CollectingData:
                                this.toolStripStatusDetailedProgress.Text = AppStrings.appStatusBarDownloading;

                                // Builds a suffix such as " (A, B)" from the listed DXTs. With no
                                // entries it becomes empty instead of " ()".
                                string foundDxtsList = " (";

                                foreach (var item in this.listScannedDxts.Items)
                                {
                                    // A null item adds only the separator, as concatenating null
                                    // gives an empty string.
                                    foundDxtsList = foundDxtsList + item?.ToString() + ", ";
                                }

                                if (foundDxtsList != " (")
                                {
                                    // Drops the trailing separator and closes the bracket, e.g. "
                                    // (A, B, " becomes " (A, B)".
                                    foundDxtsList = foundDxtsList.Substring(0, foundDxtsList.Length - 2) + ")";
                                }
                                else
                                {
                                    foundDxtsList = "";
                                }

                                // Warns when no DXT was found. The row text is the count label
                                // value plus the suffix, e.g. "2 (A, B)".
                                bool hasDxtsError = session.FoundDxts.Count <= 0;
                                this.AddScanResultToDataTableScanResults(hasDxtsError, labelNumberOfDxtsFound.Text, labelNumberOfDxtsFoundValue.Text + foundDxtsList, AppStrings.msgDGDiagnosticNoDXTsFound);

                                // The countdown ends here, so the status bar keeps the downloading
                                // text instead of being overwritten by a tick.
                                if (_scanTimer != null)
                                {
                                    if (_scanTimer.Enabled)
                                    {
                                        _scanTimer.Stop();
                                    }

                                    _scanTimer = null;
                                }

                                break;

                            case DiverGateComInterpreterSession.State.UploadingDataAndConnectToBackend:
                                this.toolStripStatusDetailedProgress.Text = AppStrings.appUploadingData;

                                // Switches to the data transfer tab, where the SIM values and the
                                // upload counters are shown.
                                this.tabControlDiverGateSettings.SelectedTab = this.tabPageDataTransfer;

                                break;

                            case DiverGateComInterpreterSession.State.Done:
                                bool showWarning = false;
                                bool showWarningFtp = false;

                                // With a registered SIM the upload rows are added; any other SIM
                                // state adds at most one SIM row instead, and a state not listed
                                // below adds none.
                                if (session.SimState == SimState.Registered)
                                {
                                    // The DXT file upload row is added only when a DXT was found.
                                    if (session.FoundDxts.Count > 0)
                                    {
                                        // Warn when fewer uploads succeeded than were attempted,
                                        // or none were attempted. Example: 2/3 warns, 0/0 warns,
                                        // 3/3 does not.
                                        showWarningFtp = session.NumberOfSuccessfullDxtFileUploads < session.NumberOfDxtFilesUploads || !(session.NumberOfDxtFilesUploads > 0);
                                        this.AddScanResultToDataTableScanResults(showWarningFtp, labelNumberOfDxtFilesUploaded.Text, labelNumberOfDxtFilesUploadedValue.Text, AppStrings.msgDGDiagnosticUnsuccessfullFileUploads);
                                    }

                                    // Same rule for log files: 1/2 warns, 0/0 warns and 2/2 does
                                    // not.
                                    showWarning = session.NumberOfSuccessfullLogFileUploads < session.NumberOfLogFilesUploads || !(session.NumberOfLogFilesUploads > 0);
                                    this.AddScanResultToDataTableScanResults(showWarning, labelNumberOfLogFilesUploaded.Text, labelNumberOfLogFilesUploadedValue.Text, AppStrings.msgDGDiagnosticUnsuccessfullFileUploads);
                                }

                                if (session.SimState != SimState.Registered)
                                {
                                    if (session.SimState == SimState.Insert)
                                    {
                                        this.AddScanResultToDataTableScanResults(false, labelSimState.Text, labelSimStateValue.Text, AppStrings.msgDGDiagnosticSimNotPresent);
                                    }
                                    else if (session.SimState == SimState.WrongPin)
                                    {
                                        this.AddScanResultToDataTableScanResults(false, labelSimState.Text, labelSimStateValue.Text, AppStrings.msgDGDiagnosticsWrongSimPin);
                                    }
                                    else if (session.SimState == SimState.Ready)
                                    {
                                        this.AddScanResultToDataTableScanResults(false, labelSimState.Text, labelSimStateValue.Text, AppStrings.msgDGDiagnosticSimNotAbleToRegister);
                                    }
                                }

                                break;
                        }

                        _lastProcessedState++;
                    }
                    break;

                case nameof(session.NumberOfSuccessfullDataRetrievals): // 7 Number of successfull Data retrievals
                    // Both counters use this same "successful/found" text.
                    labelSuccessfulDataDownloadsValue.Text = string.Format("{0}/{1}", session.NumberOfSuccessfullDataRetrievals, session.FoundDxts.Count);
                    break;

                case nameof(session.TotalBytesRetrievedFromDxts): // 8 Total bytes retrieved from DXTs
                    labelAmountOfDataCollectedValue.Text = string.Format("{0} bytes", session.TotalBytesRetrievedFromDxts);
                    break;

                case nameof(session.NumberOfDataRetrievals):            // 7 Number of Data retrievals
                    labelSuccessfulDataDownloadsValue.Text = string.Format("{0}/{1}", session.NumberOfSuccessfullDataRetrievals, session.FoundDxts.Count);
                    break;

                case nameof(session.NumberOfSuccessfullDxtFileUploads):    // 11 Number of successfull DXT file uploads
                case nameof(session.NumberOfDxtFilesUploads):              // 11 alt. Number of DXT file uploads
                    // Either counter change rewrites the successful/attempted pair, e.g. "2/3".
                    this.labelNumberOfDxtFilesUploadedValue.Text = string.Format("{0}/{1}", session.NumberOfSuccessfullDxtFileUploads, session.NumberOfDxtFilesUploads);
                    break;

                case nameof(session.NumberOfSuccessfullLogFileUploads):    // 12 Number of successfull Log file uploads
                case nameof(session.NumberOfLogFilesUploads):              // 12 Number of Log file uploads
                    this.labelNumberOfLogFilesUploadedValue.Text = string.Format("{0}/{1}", session.NumberOfSuccessfullLogFileUploads, session.NumberOfLogFilesUploads);
                    break;

                // The list is rebuilt from scratch on each change so it mirrors FoundDxts.
                case nameof(session.FoundDxts):                         // 6 Found DXTs
                    this.listScannedDxts.Items.Clear();
                    session.FoundDxts.ForEach(i =>
                    {
                        this.listScannedDxts.Items.Add(i);
                    });
                    labelNumberOfDxtsFoundValue.Text = $"{session.FoundDxts.Count}";
                    break;
            }
        }

        /// <summary>
        /// Turns the reported signal value into a dBm figure and a quality text, writes both into
        /// the signal label and adds one signal row to the results.
        /// </summary>
        private void QualifySignalStrength(int? signalStrength)
        {
            // The reported value maps to dBm as 2·s − 113. Example: 10 gives −93 dBm (weak), 0
            // gives −113 (bad), 31 gives −51 (perfect). 99 keeps −114.
            double powerLevel = -114;
            if (signalStrength != 99)                                       // Assume -114 as default. If < -113 the report will be filtered as not valid. 99 = unknown signal strength
                powerLevel = ((double)signalStrength) * 2d - 113d;

            // Bands: up to −100 bad, up to −90 weak, up to −80 ok, up to −65 good, above that
            // perfect.
            if (powerLevel <= -100)
            {
                this.labelSignalStrengthValue.Text = AppStrings.msgDGDiagnosticBadQuality;
            }
            else if (powerLevel <= -90)
            {
                this.labelSignalStrengthValue.Text = AppStrings.msgDGDiagnosticWeakQuality;
            }
            else if (powerLevel <= -80)
            {
                this.labelSignalStrengthValue.Text = AppStrings.msgDGDiagnosticOkQuality;
            }
            else if (powerLevel <= -65)
            {
                this.labelSignalStrengthValue.Text = AppStrings.msgDGDiagnosticGoodQuality;
            }
            else
            {
                this.labelSignalStrengthValue.Text = AppStrings.msgDGDiagnosticPerfectQuality;
            }

            // Only values below −113 are flagged. With the mapping above that is 99 or a negative
            // input. The empty message is stored as "-".
            if (powerLevel < -113)                                                  // 99 = signal unknown
            {
                this.labelSignalStrengthValue.Text = $"{this.labelSignalStrengthValue.Text} (< -113 dBm)";
                this.AddScanResultToDataTableScanResults(true, this.labelSignalStrength.Text, this.labelSignalStrengthValue.Text, "");
            }
            else
            {
                // Example: 20 gives −73 dBm, which lies in the good band, so the label reads the
                // good-quality text followed by " (-73 dBm)".
                this.labelSignalStrengthValue.Text = $"{this.labelSignalStrengthValue.Text} ({powerLevel} dBm)";
                this.AddScanResultToDataTableScanResults(false, this.labelSignalStrength.Text, this.labelSignalStrengthValue.Text, "");
            }
        }

        /// <summary>
        /// Empties both status labels and sets their visibility. Callers pass true only when a run
        /// starts, through InitDiagnosticsWindow(false).
        /// </summary>
        private void ClearToolStripProgressBars(bool show)
        {
            toolStripStatusOverallProgress.Text = "";
            toolStripStatusOverallProgress.Visible = show;

            toolStripStatusDetailedProgress.Text = "";
            toolStripStatusDetailedProgress.Visible = show;
        }

        #endregion

        /// <summary>
        /// Asks before closing during a run, offers to put a connected gateway into deep sleep when
        /// idle, and closes the port at the end of every close that is not cancelled.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing during a run needs confirmation; No cancels the close.
            if (_running)
            {
                if (MessageBox.Show(AppStrings.msgDGDiagnosticCloseMessage, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }

                ClearToolStripProgressBars(false);
            }

            // After confirming a close while running, _running is still true here. The reset and
            // the deep-sleep prompt are skipped in that case.
            if (!_running)
            {
                ResetParameterValues();

                if (m_connectedToDiverGate)
                {
                    // Cleared before asking, so the deep-sleep prompt appears at most once for
                    // each connection.
                    m_connectedToDiverGate = false;

                    if (MessageBox.Show(AppStrings.msgDGDiagnosticSendDeepSleep, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        // Repeats the deep-sleep command until it succeeds or the user answers No
                        // on the failure prompt.
                        do
                        {
                        }
                        while (!DxtController.GetInstance().DeepSleepDiverGate() && MessageBox.Show(AppStrings.msgDGDiagnosticSendDeepSleepFailed, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Yes);
                    }
                }
            }

            // Runs on every close that is not cancelled. It closes the port and stops the elapsed
            // timer.
            StopGettingDiagnosticData();
        }

        private void OnExclamationClick(object sender, EventArgs e)
        {

        }

        #region SAVING FILES

        /// <summary>
        /// Writes the log for the finished run into the current project folder and then offers to
        /// open it.
        /// </summary>
        private void SaveCollectedData()
        {
            // The name is "<serial>_yyyyMMdd_HHmm.log" in local time. Two runs in the same minute
            // give the same name, and the second overwrites the first.
            string filename = this.labelSerialNoValue.Text + "_" + DateTime.Now.ToString("yyyyMMdd_HHmm") + ".log";
            string logFilename = Path.Combine(ProjectController.Instance.CurrentProject.ProjectFolder, filename);

            // The settings are written first with FileMode.Create, truncating any old file. The
            // raw serial lines are then appended.
            this.SaveDiverGateSettings(logFilename);

            if (this._currentSession != null)
            {
                this.SaveDataFromSerialPort(logFilename);
            }
            
            // Runs after both writes, so the file the user may open is complete.
            this.OpenLogFileFolder(logFilename);
        }

        /// <summary>
        /// Creates or truncates the log file and writes the result rows in table order, one per
        /// line, then two line breaks before the serial section. For OK rows the message cell holds
        /// DBNull, which prints as empty, so those lines end with the description and a space.
        /// </summary>
        private void SaveDiverGateSettings(string logFilename)
        {
            using (FileStream fs = new FileStream(logFilename, FileMode.Create))
            {
                using (StreamWriter tw = new StreamWriter(fs))
                {
                    foreach (DataRow row in this.m_dataTableScanResults.Rows)
                    {
                        // Writes description and message for every row, OK rows included.
                        tw.Write(String.Join(" ", row.ItemArray[1], row.ItemArray[2]));
                        tw.Write(Environment.NewLine);
                    }

                    tw.Write(Environment.NewLine);
                    tw.Write(Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// Appends a heading and then each line the session collected, one per line, after the
        /// settings block written by SaveDiverGateSettings.
        /// </summary>
        private void SaveDataFromSerialPort(string logFilename)
        {
            using (FileStream fs = new FileStream(logFilename, FileMode.Append))
            {
                using (StreamWriter tw = new StreamWriter(fs))
                {
                    tw.Write("Serial COM Port Log:");
                    tw.Write(Environment.NewLine);
                    tw.Write("====================");
                    tw.Write(Environment.NewLine);
                    tw.Write(Environment.NewLine);

                    // Lines is read after Finish and after the port was closed, so the handler no
                    // longer adds to it while this loop runs.
                    foreach (string line in this._currentSession.Lines)
                    {
                        tw.Write(line);
                        tw.Write(Environment.NewLine);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the completion text and icon from the number of warnings and opens the log in
        /// Notepad when the user answers Yes.
        /// </summary>
        private void OpenLogFileFolder(string logFilename)
        {
            // Rows counted here are warnings with a real message. Warnings stored with "-"
            // (wake-up interval, network id, unknown signal) are not counted.
            int rowCountWarning = this.m_dataTableScanResults.Select("message  <> '-'").Length;
            // Success text and information icon are the default; a single counted warning switches
            // both.
            string message = AppStrings.msgDGDiagnosticCompletedSuccessfullyOpenLogFile;
            MessageBoxIcon icon = MessageBoxIcon.Asterisk;

            if (rowCountWarning > 0)
            {
                message = AppStrings.msgDGDiagnosticCompletedWithWarningsOpenLogFile;
                icon = MessageBoxIcon.Exclamation;
            }

            if (MessageBox.Show(this, message, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo, icon) == DialogResult.Yes)
            {
                this.OpenNotepad(logFilename);
            }
        }

        /// <summary>
        /// Starts Notepad with the log path as its argument and raises its window above this
        /// topmost form. Disposing the Process object afterwards leaves Notepad running.
        /// </summary>
        private void OpenNotepad(string txtFilename)
        {
            using (Process p = new Process())
            {
                p.StartInfo.FileName = "notepad.exe";
                p.StartInfo.Arguments = txtFilename;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                p.Start();
                // Wait until Notepad has a main window, so its handle is valid for SetWindowPos.
                // This form is TopMost, so without the call Notepad could open behind it.
                p.WaitForInputIdle();

                // Always on top
                SetWindowPos(p.MainWindowHandle, new IntPtr(-1), 0, 0, 0, 0, 0x0003);
            }
        }

        #endregion

        #endregion

        #region DESIGNER

        /// <summary>
        /// Disposes the designer component container, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: localized texts and positions come from the form's resources through
        /// ApplyResources, the grid columns bind to the table by DataPropertyName, and the form is
        /// a fixed, topmost dialog whose FormClosing event is handled by OnFormClosing.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDiverGateSDiagnostics));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.buttonStartScan = new System.Windows.Forms.ToolStripButton();
            this.diagnosticComsPorts = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelProjectNameValue = new System.Windows.Forms.Label();
            this.labelProjectName = new System.Windows.Forms.Label();
            this.labelDateTimeValue = new System.Windows.Forms.Label();
            this.labelDateTime = new System.Windows.Forms.Label();
            this.labelNextSessionValue = new System.Windows.Forms.Label();
            this.labelNextSession = new System.Windows.Forms.Label();
            this.labelWakeUpIntervalValue = new System.Windows.Forms.Label();
            this.labelWakeUpInterval = new System.Windows.Forms.Label();
            this.labelNetworkIdValue = new System.Windows.Forms.Label();
            this.labelNetworkId = new System.Windows.Forms.Label();
            this.labelFirmwareVersionValue = new System.Windows.Forms.Label();
            this.labelFirmwareVersion = new System.Windows.Forms.Label();
            this.labelSerialNoValue = new System.Windows.Forms.Label();
            this.labelSerialNo = new System.Windows.Forms.Label();
            this.labelDaemonAddressValue = new System.Windows.Forms.Label();
            this.labelFtpAddressValue = new System.Windows.Forms.Label();
            this.labelDaemonAddress = new System.Windows.Forms.Label();
            this.labelFtpAddress = new System.Windows.Forms.Label();
            this.labelNumberOfLogFilesUploaded = new System.Windows.Forms.Label();
            this.labelNumberOfLogFilesUploadedValue = new System.Windows.Forms.Label();
            this.labelNumberOfDxtFilesUploadedValue = new System.Windows.Forms.Label();
            this.labelNumberOfDxtFilesUploaded = new System.Windows.Forms.Label();
            this.labelSignalStrength = new System.Windows.Forms.Label();
            this.labelProvider = new System.Windows.Forms.Label();
            this.labelSimState = new System.Windows.Forms.Label();
            this.labelSignalStrengthValue = new System.Windows.Forms.Label();
            this.labelProviderValue = new System.Windows.Forms.Label();
            this.labelSimStateValue = new System.Windows.Forms.Label();
            this.labelAmountOfDataCollectedValue = new System.Windows.Forms.Label();
            this.labelAmountOfDataCollected = new System.Windows.Forms.Label();
            this.labelSuccessfulDataDownloadsValue = new System.Windows.Forms.Label();
            this.labelSuccessfulDataDownloads = new System.Windows.Forms.Label();
            this.labelNumberOfDxtsFoundValue = new System.Windows.Forms.Label();
            this.labelNumberOfDxtsFound = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.listScannedDxts = new System.Windows.Forms.ListBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusOverallProgress = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusDetailedProgress = new System.Windows.Forms.ToolStripStatusLabel();
            this.dataGridViewScanResults = new System.Windows.Forms.DataGridView();
            this.status = new System.Windows.Forms.DataGridViewImageColumn();
            this.description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.message = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabControlDiverGateSettings = new System.Windows.Forms.TabControl();
            this.tabPageDiverGateSettings = new System.Windows.Forms.TabPage();
            this.tabPageDxtScan = new System.Windows.Forms.TabPage();
            this.tabPageDataTransfer = new System.Windows.Forms.TabPage();
            this.toolStrip.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewScanResults)).BeginInit();
            this.tabControlDiverGateSettings.SuspendLayout();
            this.tabPageDiverGateSettings.SuspendLayout();
            this.tabPageDxtScan.SuspendLayout();
            this.tabPageDataTransfer.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonStartScan});
            this.toolStrip.Name = "toolStrip";
            // 
            // buttonStartScan
            // 
            resources.ApplyResources(this.buttonStartScan, "buttonStartScan");
            this.buttonStartScan.Image = Properties.Resources.Diver_Start_32;
            this.buttonStartScan.Name = "buttonStartScan";
            this.buttonStartScan.Click += new System.EventHandler(this.ButtonStartScan_Click);
            // 
            // diagnosticComsPorts
            // 
            resources.ApplyResources(this.diagnosticComsPorts, "diagnosticComsPorts");
            this.diagnosticComsPorts.FormattingEnabled = true;
            this.diagnosticComsPorts.Name = "diagnosticComsPorts";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // labelProjectNameValue
            // 
            resources.ApplyResources(this.labelProjectNameValue, "labelProjectNameValue");
            this.labelProjectNameValue.Name = "labelProjectNameValue";
            // 
            // labelProjectName
            // 
            resources.ApplyResources(this.labelProjectName, "labelProjectName");
            this.labelProjectName.Name = "labelProjectName";
            // 
            // labelDateTimeValue
            // 
            resources.ApplyResources(this.labelDateTimeValue, "labelDateTimeValue");
            this.labelDateTimeValue.Name = "labelDateTimeValue";
            // 
            // labelDateTime
            // 
            resources.ApplyResources(this.labelDateTime, "labelDateTime");
            this.labelDateTime.Name = "labelDateTime";
            // 
            // labelNextSessionValue
            // 
            resources.ApplyResources(this.labelNextSessionValue, "labelNextSessionValue");
            this.labelNextSessionValue.Name = "labelNextSessionValue";
            // 
            // labelNextSession
            // 
            resources.ApplyResources(this.labelNextSession, "labelNextSession");
            this.labelNextSession.Name = "labelNextSession";
            // 
            // labelWakeUpIntervalValue
            // 
            resources.ApplyResources(this.labelWakeUpIntervalValue, "labelWakeUpIntervalValue");
            this.labelWakeUpIntervalValue.Name = "labelWakeUpIntervalValue";
            // 
            // labelWakeUpInterval
            // 
            resources.ApplyResources(this.labelWakeUpInterval, "labelWakeUpInterval");
            this.labelWakeUpInterval.Name = "labelWakeUpInterval";
            // 
            // labelNetworkIdValue
            // 
            resources.ApplyResources(this.labelNetworkIdValue, "labelNetworkIdValue");
            this.labelNetworkIdValue.Name = "labelNetworkIdValue";
            // 
            // labelNetworkId
            // 
            resources.ApplyResources(this.labelNetworkId, "labelNetworkId");
            this.labelNetworkId.Name = "labelNetworkId";
            // 
            // labelFirmwareVersionValue
            // 
            resources.ApplyResources(this.labelFirmwareVersionValue, "labelFirmwareVersionValue");
            this.labelFirmwareVersionValue.Name = "labelFirmwareVersionValue";
            // 
            // labelFirmwareVersion
            // 
            resources.ApplyResources(this.labelFirmwareVersion, "labelFirmwareVersion");
            this.labelFirmwareVersion.Name = "labelFirmwareVersion";
            // 
            // labelSerialNoValue
            // 
            resources.ApplyResources(this.labelSerialNoValue, "labelSerialNoValue");
            this.labelSerialNoValue.Name = "labelSerialNoValue";
            // 
            // labelSerialNo
            // 
            resources.ApplyResources(this.labelSerialNo, "labelSerialNo");
            this.labelSerialNo.Name = "labelSerialNo";
            // 
            // labelDaemonAddressValue
            // 
            resources.ApplyResources(this.labelDaemonAddressValue, "labelDaemonAddressValue");
            this.labelDaemonAddressValue.Name = "labelDaemonAddressValue";
            // 
            // labelFtpAddressValue
            // 
            resources.ApplyResources(this.labelFtpAddressValue, "labelFtpAddressValue");
            this.labelFtpAddressValue.Name = "labelFtpAddressValue";
            // 
            // labelDaemonAddress
            // 
            resources.ApplyResources(this.labelDaemonAddress, "labelDaemonAddress");
            this.labelDaemonAddress.Name = "labelDaemonAddress";
            // 
            // labelFtpAddress
            // 
            resources.ApplyResources(this.labelFtpAddress, "labelFtpAddress");
            this.labelFtpAddress.Name = "labelFtpAddress";
            // 
            // labelNumberOfLogFilesUploaded
            // 
            resources.ApplyResources(this.labelNumberOfLogFilesUploaded, "labelNumberOfLogFilesUploaded");
            this.labelNumberOfLogFilesUploaded.Name = "labelNumberOfLogFilesUploaded";
            // 
            // labelNumberOfLogFilesUploadedValue
            // 
            resources.ApplyResources(this.labelNumberOfLogFilesUploadedValue, "labelNumberOfLogFilesUploadedValue");
            this.labelNumberOfLogFilesUploadedValue.Name = "labelNumberOfLogFilesUploadedValue";
            // 
            // labelNumberOfDxtFilesUploadedValue
            // 
            resources.ApplyResources(this.labelNumberOfDxtFilesUploadedValue, "labelNumberOfDxtFilesUploadedValue");
            this.labelNumberOfDxtFilesUploadedValue.Name = "labelNumberOfDxtFilesUploadedValue";
            // 
            // labelNumberOfDxtFilesUploaded
            // 
            resources.ApplyResources(this.labelNumberOfDxtFilesUploaded, "labelNumberOfDxtFilesUploaded");
            this.labelNumberOfDxtFilesUploaded.Name = "labelNumberOfDxtFilesUploaded";
            // 
            // labelSignalStrength
            // 
            resources.ApplyResources(this.labelSignalStrength, "labelSignalStrength");
            this.labelSignalStrength.Name = "labelSignalStrength";
            // 
            // labelProvider
            // 
            resources.ApplyResources(this.labelProvider, "labelProvider");
            this.labelProvider.Name = "labelProvider";
            // 
            // labelSimState
            // 
            resources.ApplyResources(this.labelSimState, "labelSimState");
            this.labelSimState.Name = "labelSimState";
            // 
            // labelSignalStrengthValue
            // 
            resources.ApplyResources(this.labelSignalStrengthValue, "labelSignalStrengthValue");
            this.labelSignalStrengthValue.Name = "labelSignalStrengthValue";
            // 
            // labelProviderValue
            // 
            resources.ApplyResources(this.labelProviderValue, "labelProviderValue");
            this.labelProviderValue.Name = "labelProviderValue";
            // 
            // labelSimStateValue
            // 
            resources.ApplyResources(this.labelSimStateValue, "labelSimStateValue");
            this.labelSimStateValue.Name = "labelSimStateValue";
            // 
            // labelAmountOfDataCollectedValue
            // 
            resources.ApplyResources(this.labelAmountOfDataCollectedValue, "labelAmountOfDataCollectedValue");
            this.labelAmountOfDataCollectedValue.Name = "labelAmountOfDataCollectedValue";
            // 
            // labelAmountOfDataCollected
            // 
            resources.ApplyResources(this.labelAmountOfDataCollected, "labelAmountOfDataCollected");
            this.labelAmountOfDataCollected.Name = "labelAmountOfDataCollected";
            // 
            // labelSuccessfulDataDownloadsValue
            // 
            resources.ApplyResources(this.labelSuccessfulDataDownloadsValue, "labelSuccessfulDataDownloadsValue");
            this.labelSuccessfulDataDownloadsValue.Name = "labelSuccessfulDataDownloadsValue";
            // 
            // labelSuccessfulDataDownloads
            // 
            resources.ApplyResources(this.labelSuccessfulDataDownloads, "labelSuccessfulDataDownloads");
            this.labelSuccessfulDataDownloads.Name = "labelSuccessfulDataDownloads";
            // 
            // labelNumberOfDxtsFoundValue
            // 
            resources.ApplyResources(this.labelNumberOfDxtsFoundValue, "labelNumberOfDxtsFoundValue");
            this.labelNumberOfDxtsFoundValue.Name = "labelNumberOfDxtsFoundValue";
            // 
            // labelNumberOfDxtsFound
            // 
            resources.ApplyResources(this.labelNumberOfDxtsFound, "labelNumberOfDxtsFound");
            this.labelNumberOfDxtsFound.Name = "labelNumberOfDxtsFound";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // listScannedDxts
            // 
            resources.ApplyResources(this.listScannedDxts, "listScannedDxts");
            this.listScannedDxts.FormattingEnabled = true;
            this.listScannedDxts.Name = "listScannedDxts";
            this.listScannedDxts.SelectionMode = System.Windows.Forms.SelectionMode.None;
            // 
            // statusStrip1
            // 
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusOverallProgress,
            this.toolStripStatusDetailedProgress});
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.SizingGrip = false;
            // 
            // toolStripStatusOverallProgress
            // 
            resources.ApplyResources(this.toolStripStatusOverallProgress, "toolStripStatusOverallProgress");
            this.toolStripStatusOverallProgress.Name = "toolStripStatusOverallProgress";
            // 
            // toolStripStatusDetailedProgress
            // 
            resources.ApplyResources(this.toolStripStatusDetailedProgress, "toolStripStatusDetailedProgress");
            this.toolStripStatusDetailedProgress.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusDetailedProgress.Name = "toolStripStatusDetailedProgress";
            // 
            // dataGridViewScanResults
            // 
            resources.ApplyResources(this.dataGridViewScanResults, "dataGridViewScanResults");
            this.dataGridViewScanResults.AllowUserToAddRows = false;
            this.dataGridViewScanResults.AllowUserToDeleteRows = false;
            this.dataGridViewScanResults.AllowUserToResizeColumns = false;
            this.dataGridViewScanResults.AllowUserToResizeRows = false;
            this.dataGridViewScanResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewScanResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.status,
            this.description,
            this.message});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewScanResults.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewScanResults.Name = "dataGridViewScanResults";
            this.dataGridViewScanResults.ReadOnly = true;
            this.dataGridViewScanResults.RowHeadersVisible = false;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewScanResults.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewScanResults.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewScanResults.RowTemplate.ReadOnly = true;
            // 
            // status
            // 
            this.status.DataPropertyName = "status";
            resources.ApplyResources(this.status, "status");
            this.status.Name = "status";
            this.status.ReadOnly = true;
            this.status.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.status.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // description
            // 
            this.description.DataPropertyName = "description";
            resources.ApplyResources(this.description, "description");
            this.description.Name = "description";
            this.description.ReadOnly = true;
            // 
            // message
            // 
            this.message.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.message.DataPropertyName = "message";
            resources.ApplyResources(this.message, "message");
            this.message.Name = "message";
            this.message.ReadOnly = true;
            // 
            // tabControlDiverGateSettings
            // 
            resources.ApplyResources(this.tabControlDiverGateSettings, "tabControlDiverGateSettings");
            this.tabControlDiverGateSettings.Controls.Add(this.tabPageDiverGateSettings);
            this.tabControlDiverGateSettings.Controls.Add(this.tabPageDxtScan);
            this.tabControlDiverGateSettings.Controls.Add(this.tabPageDataTransfer);
            this.tabControlDiverGateSettings.Name = "tabControlDiverGateSettings";
            this.tabControlDiverGateSettings.SelectedIndex = 0;
            // 
            // tabPageDiverGateSettings
            // 
            resources.ApplyResources(this.tabPageDiverGateSettings, "tabPageDiverGateSettings");
            this.tabPageDiverGateSettings.Controls.Add(this.labelProjectNameValue);
            this.tabPageDiverGateSettings.Controls.Add(this.labelSerialNo);
            this.tabPageDiverGateSettings.Controls.Add(this.labelProjectName);
            this.tabPageDiverGateSettings.Controls.Add(this.labelFtpAddress);
            this.tabPageDiverGateSettings.Controls.Add(this.labelDateTimeValue);
            this.tabPageDiverGateSettings.Controls.Add(this.labelDaemonAddress);
            this.tabPageDiverGateSettings.Controls.Add(this.labelDateTime);
            this.tabPageDiverGateSettings.Controls.Add(this.labelFtpAddressValue);
            this.tabPageDiverGateSettings.Controls.Add(this.labelNextSessionValue);
            this.tabPageDiverGateSettings.Controls.Add(this.labelDaemonAddressValue);
            this.tabPageDiverGateSettings.Controls.Add(this.labelNextSession);
            this.tabPageDiverGateSettings.Controls.Add(this.labelSerialNoValue);
            this.tabPageDiverGateSettings.Controls.Add(this.labelWakeUpIntervalValue);
            this.tabPageDiverGateSettings.Controls.Add(this.labelFirmwareVersion);
            this.tabPageDiverGateSettings.Controls.Add(this.labelFirmwareVersionValue);
            this.tabPageDiverGateSettings.Controls.Add(this.labelWakeUpInterval);
            this.tabPageDiverGateSettings.Controls.Add(this.labelNetworkId);
            this.tabPageDiverGateSettings.Controls.Add(this.labelNetworkIdValue);
            this.tabPageDiverGateSettings.Name = "tabPageDiverGateSettings";
            this.tabPageDiverGateSettings.UseVisualStyleBackColor = true;
            // 
            // tabPageDxtScan
            // 
            resources.ApplyResources(this.tabPageDxtScan, "tabPageDxtScan");
            this.tabPageDxtScan.Controls.Add(this.labelAmountOfDataCollectedValue);
            this.tabPageDxtScan.Controls.Add(this.labelAmountOfDataCollected);
            this.tabPageDxtScan.Controls.Add(this.listScannedDxts);
            this.tabPageDxtScan.Controls.Add(this.label13);
            this.tabPageDxtScan.Controls.Add(this.labelNumberOfDxtsFoundValue);
            this.tabPageDxtScan.Controls.Add(this.labelSuccessfulDataDownloadsValue);
            this.tabPageDxtScan.Controls.Add(this.labelSuccessfulDataDownloads);
            this.tabPageDxtScan.Controls.Add(this.labelNumberOfDxtsFound);
            this.tabPageDxtScan.Name = "tabPageDxtScan";
            this.tabPageDxtScan.UseVisualStyleBackColor = true;
            // 
            // tabPageDataTransfer
            // 
            resources.ApplyResources(this.tabPageDataTransfer, "tabPageDataTransfer");
            this.tabPageDataTransfer.Controls.Add(this.labelNumberOfLogFilesUploaded);
            this.tabPageDataTransfer.Controls.Add(this.labelNumberOfLogFilesUploadedValue);
            this.tabPageDataTransfer.Controls.Add(this.labelSignalStrength);
            this.tabPageDataTransfer.Controls.Add(this.labelSimState);
            this.tabPageDataTransfer.Controls.Add(this.labelNumberOfDxtFilesUploadedValue);
            this.tabPageDataTransfer.Controls.Add(this.labelProvider);
            this.tabPageDataTransfer.Controls.Add(this.labelSignalStrengthValue);
            this.tabPageDataTransfer.Controls.Add(this.labelNumberOfDxtFilesUploaded);
            this.tabPageDataTransfer.Controls.Add(this.labelProviderValue);
            this.tabPageDataTransfer.Controls.Add(this.labelSimStateValue);
            this.tabPageDataTransfer.Name = "tabPageDataTransfer";
            this.tabPageDataTransfer.UseVisualStyleBackColor = true;
            // 
            // FormDiverGateSDiagnostics
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlDiverGateSettings);
            this.Controls.Add(this.dataGridViewScanResults);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.diagnosticComsPorts);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.toolStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDiverGateSDiagnostics";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewScanResults)).EndInit();
            this.tabControlDiverGateSettings.ResumeLayout(false);
            this.tabPageDiverGateSettings.ResumeLayout(false);
            this.tabPageDiverGateSettings.PerformLayout();
            this.tabPageDxtScan.ResumeLayout(false);
            this.tabPageDxtScan.PerformLayout();
            this.tabPageDataTransfer.ResumeLayout(false);
            this.tabPageDataTransfer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
