/*
 * Runs the dialog for one connected Diver. It reads the Diver's settings into the form, lets the
 * user edit and program them, starts or stops logging, downloads measurement, diagnostic and
 * calibration data, and updates firmware. Most actions follow one pattern: disable the toolbar,
 * pause the DXT keep-alive timer, call a singleton BL controller, then restore buttons and timer,
 * usually in a finally block. ReadLoggerSettings is the hub: it clears the form, fills
 * m_locationLoggerSettings and m_loggerStatus, and most actions run it again afterwards. Edits to
 * any setting go through DisableStartButtton, which blocks Start and enables Program until the
 * Diver is reprogrammed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DiverOffice.BL;
using DiverOffice.Gui.Controls;
using DiverOffice.Gui.Properties;
using NLog;
using Utils;
using Draretor.CalibrationCertificate;
using WinFormControls;
using static DiverOffice.BL.ApplicationController;
using static DiverOffice.BL.LoggerController;

namespace DiverOffice.Gui
{
    public partial class FormDiver : Form
    {
        /// <summary>
        /// Static, so the value carries over between FormDiver instances. ReadLoggerSettings sets
        /// it to the name read from the Diver, and ProgramDiver replaces it with the name
        /// AddLoggerLocation reports.
        /// </summary>
        public static string LocationName { get; private set; } = string.Empty;
        /// <summary>
        /// Becomes true after each successful ProgramDiver run. Only the constructor clears it
        /// again.
        /// </summary>
        public static bool LocationNameFontCaseUpdated { get; private set; } = false;
        /// <summary>
        /// Once true it stays true for the life of the form, because ProgramDiver and DoStartOrStop
        /// OR the new result with the old value, and quick programming only ever sets it to true.
        /// </summary>
        public static bool NewLocationAdded { get; private set; } = false;
        /// <summary>
        /// DownloadData sets this to false at the start of each call. It becomes true only when a
        /// save leaves the controller holding a data series.
        /// </summary>
        public static bool DataDownloadedFromDiver { get; private set; } = false;

        private static readonly NLog.Logger nLogger = LogManager.GetCurrentClassLogger();

        //constants

        private const string DATACOLUMNTYPEID = "type_id";
        /// <summary>
        /// Column names of the DataTable behind comboBoxConductivitytype. The int enum value is the
        /// ValueMember and the display text is the DisplayMember.
        /// </summary>
        private const string DATACOLUMNCOMMANDSTRING = "command_string";
        /// <summary>
        /// Smallest toolbar button width in pixels. ResizeToolStripButtons and
        /// UncheckOtherToolStripMenuItems widen any narrower button to this width.
        /// </summary>
        private const int MIN_WIDTH_BUTTON = 60;

        //members
        private readonly SamplingMethodController m_samplingMethodController;
        /// <summary>
        /// Singleton from GetInstance. The constructor writes ConnectedDevice, ComportTimeout,
        /// DxtDiverType and DxtAddress on it, so those values stay on the shared instance. The same
        /// instance is also handed to FormRealTimeDiverData.
        /// </summary>
        private readonly LoggerController m_loggerController;
        /// <summary>
        /// Delegate type that SetValueProgressBarMethod uses to re-invoke itself on the UI thread.
        /// </summary>
        private delegate void setValueProgressBarData(int value);
        /// <summary>
        /// Index of the last accepted conductivity range; -1 means none yet. ReadSettings resets it
        /// before a read so that selecting the range during loading raises no 300 warning. Cancel
        /// in that warning restores this index.
        /// </summary>
        private int m_CurrentComboBoxConductivityRange = -1;
        private DateTime? m_maxEndTimeDataSeries; // latest endtime of the datafiles in the GUI for this Location (needed for partial datadownload)
        /// <summary>
        /// Status from the last read. It drives the Start/Stop caption, which setting controls are
        /// editable, the Calibrate and firmware buttons, and the start question after a firmware
        /// update.
        /// </summary>
        private LoggerStatus m_loggerStatus;
        /// <summary>
        /// Database location whose name matches the Diver's location, or null. It is used only to
        /// look up m_maxEndTimeDataSeries.
        /// </summary>
        private Location m_location;
        /// <summary>
        /// Two-row table built once by InitialComboBoxConductivityType in the constructor.
        /// </summary>
        private DataTable m_conductivityTypes;
        /// <summary>
        /// True only while ReadLoggerSettings rebinds comboBoxSampleMethod. The
        /// SelectedIndexChanged events raised by that rebinding then skip
        /// ComboBoxSampleMethodValueChanged, which is called once by hand afterwards with the final
        /// selection.
        /// </summary>
        private bool m_inInitialySettingPhase;

        /// <summary>
        /// Makes the 300 range warning appear once per move into a range whose text contains "300".
        /// It is cleared as soon as a range without "300" is chosen.
        /// </summary>
        private bool m_msg300mSWarningGiven;

        /// <summary>
        /// Keep-alive timer interval in milliseconds; the constructor replaces the designer's 8000
        /// with it. The timeout text counts 5 seconds per tick, which matches this value.
        /// </summary>
        private const int m_KeepAliveInterval = 5000;
        /// <summary>
        /// Number of keep-alive ticks allowed per session. The constructor always overwrites this
        /// initializer with its own parameter divided by 5; for example, 300 gives 60 ticks of 5 s.
        /// </summary>
        private readonly int m_NumberOfSuccessiveKeepAliveActionsAllowed = Settings.Default.CommuncationSessionDuration / 5;
        /// <summary>
        /// Keep-alive ticks done in the current session. Every call to DxtKeepAliveOn_Off resets it
        /// to 0, so each pause and resume starts a full new budget.
        /// </summary>
        private int m_NumberOfKeepAliveActions = 0;
        /// <summary>
        /// Passed unchanged to LoggerController.DownloadData, and only on the non-simple download
        /// path.
        /// </summary>
        private readonly bool m_dxtDownloadWorkaroundNeeded;
        /// <summary>
        /// Gate for DisableStartButtton, mirroring the last argument given to
        /// EnableToolStripButtons. While it is false, as during ClearLoggerTab and reads, the
        /// change events fired by refilling controls leave Start and Program alone.
        /// </summary>
        private bool m_UpdateStartStopAndProgramButton = false;
        /// <summary>
        /// Main-window button that opened the form. It selects reading-unit versus direct
        /// connection in the constructor, and whether FormDiver_Load closes after an empty read.
        /// </summary>
        private readonly ButtonClicked m_FormMainWindowButtonClicked;

        /// <summary>
        /// Set by DxtTimeoutGuiUpdate and copied from FormCalibrationHistory after that dialog
        /// closes.
        /// </summary>
        public bool m_DxtTimedOut = false;

        /// <summary>
        /// Snapshot of the last read: serial, firmware, samples taken, instrument number and
        /// dat-file header. Later actions use it instead of querying again. It stays null until a
        /// read gets past ReadSettings, so handlers that use it depend on an earlier read.
        /// </summary>
        private LocationLoggerSettings m_locationLoggerSettings;
        /// <summary>
        /// Method the Data button uses. InitDataButton loads it from user settings, and the
        /// drop-down items change it.
        /// </summary>
        private DataDownloadMethod m_DataDownloadMethod;

        /// <summary>
        /// Bundled firmware text that CheckFirmwareVersion picks for this type ID.
        /// AskUserToUpdateDiverFirmware uploads it.
        /// </summary>
        private string m_firmwareCode;
        /// <summary>
        /// Set to true by CheckFirmwareVersion only when a newer bundled version exists for this
        /// type and its hash validates.
        /// </summary>
        private bool m_firmwareUpdateAvailable;

        /// <summary>
        /// Nothing here talks to the Diver; the first read happens in FormDiver_Load. From the
        /// diver button, the connection runs through a reading unit with DiverGateTimeOut. From any
        /// other caller, it goes directly to a Diver with the default reading-unit timeout.
        /// </summary>
        public FormDiver(ButtonClicked bClicked, DxtController.DiverType diverType, byte[] dxtAddress, int param_CommSessionDuration,
           bool dxtDownloadWorkaroundNeeded)
        {
            Application.DoEvents();
            Cursor.Current = Cursors.WaitCursor;

            // These flags are static, so they are cleared here in case an earlier form left them
            // set.
            DataDownloadedFromDiver = false;
            NewLocationAdded = false;
            LocationNameFontCaseUpdated = false;

            // Integer division: 300 gives 60 and 7 gives 1. Values under 5 give 0, which makes the
            // first keep-alive tick report a timeout.
            m_NumberOfSuccessiveKeepAliveActionsAllowed = param_CommSessionDuration / 5;
            m_dxtDownloadWorkaroundNeeded = dxtDownloadWorkaroundNeeded;
            m_msg300mSWarningGiven = false;

            // Controls must exist before the style, toolbar and combo-box setup below touches
            // them.
            InitializeComponent();

            // Double buffering, so the many control updates during reads repaint in one pass.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();

            m_loggerController = LoggerController.GetInstance();
            m_FormMainWindowButtonClicked = bClicked;

            SetToolBarButtons();
            // From the diver button, the form talks through a reading unit. That is the only case
            // in which DxtKeepAliveOn_Off runs the keep-alive timer.
            if (bClicked != ButtonClicked.none && bClicked == ButtonClicked.diver)
            {
                m_loggerController.ConnectedDevice = TypeOfConnectedDevice.ReadingUnitType;
                m_loggerController.ComportTimeout = m_loggerController.DiverGateTimeOut;
                //Set CommunicateToDiver = true
                m_loggerController.CommunicateToDiver = true;
            }
            else
            {
                m_loggerController.ConnectedDevice = TypeOfConnectedDevice.DiverType;
                m_loggerController.ComportTimeout = m_loggerController.DefaultReadingUnitTimeOut;
            }

            // Must be set before InitialComboBoxConductivityType and FormDiver_Load, which use the
            // sampling-method controller.
            m_samplingMethodController = SamplingMethodController.GetInstance();
            InitialComboBoxConductivityType();
            // Replaces the designer's 8000 ms so the real tick length matches the 5 s per tick in
            // the timeout text.
            timerKeepDxtAlive.Interval = m_KeepAliveInterval;

            //Eco10
            m_loggerController.DxtDiverType = diverType;
            m_loggerController.DxtAddress = dxtAddress;

            NewLocationAdded = false;

            toolStripStatusWarningImage.Visible = false;
            toolStripProgressBarData.Value = 100;
            // With 60 allowed ticks, the text is formatted with 300, the full session length in
            // seconds. The bar starts full at 100.
            toolStripStatusLabel.Text = string.Format(AppStrings.appDxtTimeout, (5 * m_NumberOfSuccessiveKeepAliveActionsAllowed));
            toolStripProgressBarData.Visible = true;
        }

        /// <summary>
        /// Images are set in code after InitializeComponent, so they replace whatever the resources
        /// gave. AllowProgrammingDiver later swaps the Start/Stop image to match the status.
        /// </summary>
        private void SetToolBarButtons()
        {
            toolStripButtonHelp.Image = Resources.Help32;
            toolStripButtonCalibrate.Image = Resources.Diver_CTD_Calibration_32;
            toolStripButtonCalibrationHistory.Image = Resources.Diver_CTD_History_32;
            toolStripButtonData.Image = Resources.Diver_Data_32;
            toolStripButtonDiagnosticData.Image = Resources.Diver_DiagnosticData_32;
            toolStripButtonProgram.Image = Resources.Diver_ProgramSettings_32;
            toolStripButtonQuickProgram.Image = Resources.Diver_ProgramMultipleSettings_32;
            toolStripButtonSettings.Image = Resources.Diver_Settings_32;
            toolStripButtonStartStop.Image = Resources.Diver_Start_32;
            toolStripButtonCertificate.Image = Resources.Diver_CalibrationCertificate_32;
            toolStripButtonRealTimeData.Image = Resources.Diver_RealTimeData_32;
            toolStripButtonUpdateFirmware.Image = Resources.Diver_UpdateFirmware_32;
        }

        /// <summary>
        /// Widens narrow toolbar buttons to MIN_WIDTH_BUTTON. AutoSize is switched on first so each
        /// button measures its natural width before the check. A 45 px button becomes a fixed 60
        /// px; a 75 px button stays auto-sized.
        /// </summary>
        private void ResizeToolStripButtons()
        {
            //If buttons width smaller than MIN_WIDTH_BUTTON resize buttons
            foreach (ToolStripItem item in toolStripDiver.Items)
            {
                item.AutoSize = true;
                // The exact type-name test skips separators and the download drop-down button,
                // including any subclass of ToolStripButton.
                if (item.GetType().Name == "ToolStripButton")
                {
                    if (item.Size.Width < MIN_WIDTH_BUTTON)
                    {
                        item.AutoSize = false;
                        var height = item.Size.Height;
                        item.Size = new Size(MIN_WIDTH_BUTTON, height);
                    }
                }
            }
        }

        /// <summary>
        /// The inner overload sets buttonClose.Enabled to enable, so the explicit Close and
        /// Settings values must be applied after it. DxtTimeoutGuiUpdate calls this with false,
        /// true, false, leaving only Close and Help usable.
        /// </summary>
        private void EnableToolStripButtons(bool enable, bool enableClose, bool enableSettings)
        {
            //Close and Settings button must be enabled/disabled in the same time
            EnableToolStripButtons(enable);
            buttonClose.Enabled = enableClose;
            toolStripButtonSettings.Enabled = enableSettings;
        }

        /// <summary>
        /// Applies per-button rules and records enable for DisableStartButtton. With enable false,
        /// every button except Help is disabled, including Real-time data, because its special
        /// branch requires enable.
        /// </summary>
        private void EnableToolStripButtons(bool enable)
        {
            // Recorded first so that change events raised while buttons update already see the new
            // gate value.
            m_UpdateStartStopAndProgramButton = enable;
            foreach (ToolStripItem item in toolStripDiver.Items)
            {
                if (item.GetType().Name == "ToolStripButton")
                {
                    if (item.Name == toolStripButtonRealTimeData.Name && enable)
                    {
                        EnableRealTimeDataButton();
                    }
                    else if (item.Name == toolStripButtonHelp.Name)
                    {
                        item.Enabled = true;
                    }
                    else if (item.Name == toolStripButtonProgram.Name)
                    {
                        // Program is always disabled here. DisableStartButtton is the only path in
                        // this form that enables it, after the user edits a setting.
                        item.Enabled = false;
                    }
                    else if (item.Name == toolStripButtonCalibrate.Name)
                    {
                        // Calibrate needs a 12, 17 or 24 CTD type, a stopped logger, a direct
                        // Diver connection and enable.
                        item.Enabled = (m_loggerController.Is12CTDDiver() || m_loggerController.Is17CTDDiver()
                            || m_loggerController.Is24CTDDiver()) && m_loggerStatus == LoggerStatus.DiverStopped && m_loggerController.ConnectedDevice == TypeOfConnectedDevice.DiverType & enable;
                    }
					else if (item.Name == toolStripButtonCalibrationHistory.Name)
                    {
                        // Unlike Calibrate, this button ignores the logger status and the
                        // connection type.
                        item.Enabled = m_loggerController.Is12CTDDiver() || m_loggerController.Is17CTDDiver() ||
                                         m_loggerController.Is24CTDDiver() & enable;
                    }
                    else if (item.Name == toolStripButtonUpdateFirmware.Name)
                    {
                        // Firmware update needs a 19, 21 or 24 type, a stopped logger, a direct
                        // Diver connection and enable.
                        item.Enabled = (m_loggerController.Is19TDDiver() || m_loggerController.Is21TDDiver() || m_loggerController.Is24CTDDiver()) && m_loggerStatus == LoggerStatus.DiverStopped
                            && m_loggerController.ConnectedDevice == TypeOfConnectedDevice.DiverType & enable;
                    }
                    else
                    {
                        item.Enabled = enable;
                    }
                }
            }
            // Runs on every call, whatever enable is, so field editability always follows the last
            // read status.
            AllowProgrammingDiver(m_loggerStatus == LoggerStatus.DiverStopped);
            buttonRefresh.Enabled = enable;
            buttonClose.Enabled = enable;
            // The download-method drop-down is enabled exactly when the Data button is.
            toolStripDropDownButtonDataDownloadMethods.Enabled = toolStripButtonData.Enabled;
        }

        /// <summary>
        /// The button and its separator are shown only if the Diver supports real-time data. Once
        /// shown, the button is disabled only when the logger is started and the sample-rate unit
        /// index is 3.
        /// </summary>
        private void EnableRealTimeDataButton()
        {
            if (m_loggerController.DiverSupportRealTimeData())
            {
                toolStripButtonRealTimeData.Visible = true;
                toolStripSeparator2.Visible = true;
                if ((m_loggerStatus != LoggerStatus.DiverStartedStop || comboBoxSampleRateUnit.SelectedIndex != 3))
                {
                    toolStripButtonRealTimeData.Enabled = true;
                }
                else
                {
                    toolStripButtonRealTimeData.Enabled = false;
                }
            }
            else
            {
                toolStripButtonRealTimeData.Visible = false;
                toolStripSeparator2.Visible = false;
            }
        }

        /// <summary>
        /// ReadActualValues fetches the current readings from the Diver, and the grid binds to the
        /// controller's ActualValues. Rows take their height from RowTemplate when bound, so
        /// SetRowHeightActualDataGridView must run first.
        /// </summary>
        private void ReadDataAndPopulateDataGrid()
        {
            var manualMeasurementController = ManualMeasurementController.GetInstance();
            manualMeasurementController.ReadActualValues();
            dataGridViewActualData.DataSource = manualMeasurementController.ActualValues;

            //force sort by sequence column in ascending order
            dataGridViewActualData.Sort(dataGridViewActualData.Columns["dgvSequence"], ListSortDirection.Ascending);
            dataGridViewActualData.Refresh();
            // Row selection is set after binding; DataGridViewActualData_DataBindingComplete
            // clears any selection made by the bind.
            dataGridViewActualData.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// Returns true only when every step finishes. When ReadSettings returns false, it returns
        /// false without any message. Any exception shows a type-specific error through
        /// ResourceManagerWrapper and also returns false, leaving the tab cleared.
        /// </summary>
        private bool ReadLoggerSettings(out byte[] datFileHeader)
        {
           // strings and numeric strings are formatted in the local culture

            bool Ok = false;
            // Assigned up front so the out parameter has a value on every path, including the
            // catch blocks. Callers then get an empty array on failure.
            datFileHeader = new byte[0];

            MachineInformation mi = MachineInformation.GetInstance();
            mi.ReadingUnitRemoved = true;//Reset value 

            // ClearLoggerTab disables the toolbar, which sets m_UpdateStartStopAndProgramButton to
            // false. The many change events raised while the controls below are filled therefore
            // leave Start and Program untouched.
            ClearLoggerTab();
            Cursor.Current = Cursors.WaitCursor;
            
            string typeString,
                serialNumber,
                location,
                sampleRateValue,
                sampleMethod,
                thresholdValue,
                pressureRangeUnit,
                altitudeUnit,
                firmwareVersion,
                stopTime,
                conductivityRangeUnit,
                fastSampleRate,
                instrumentNumber,
                serialInformation;

            double pressureRangeValue;
            double conductivityRangeValue;

            ConductivityType conductivityType;

            DateTime startTime;

            int sampleRateUnit,
                batteryLeft,
                fastSampleRateUnit,
                eventsInDataFile,
                memoryLeft,
                capacity,
                altitudeValue,
                totalisation;

            //true -> do not communicate to diver - connect to minidiver via readingunit or via USB
            const bool communicateToDiver = false;

            // The low-battery flag triggers a warning; the additional flag is read but not used in
            // this method.
            bool lowBatteryWarning;
            bool additionalFlag;

            try
            {
                //Pressing Shift and Refresh, the firmware version of reading unit or usb cable will be shown
                if (ModifierKeys == Keys.Shift)
                {
                    // Holding Shift during a read first shows the reading unit's or cable's
                    // firmware in a message box, then continues with the normal read.
                    ReadFirmwareVersionReadingUnit(mi);
                }

                // A false result ends the read silently; the exceptions below are the paths that
                // report errors.
                if (!m_loggerController.ReadSettings(communicateToDiver,
                    out typeString,
                    out serialNumber,
                    out location,
                    out sampleRateUnit,
                    out sampleRateValue,
                    out sampleMethod,
                    out thresholdValue,
                    out m_loggerStatus,
                    out memoryLeft,
                    out capacity,
                    out altitudeValue,
                    out altitudeUnit,
                    out pressureRangeValue,
                    out pressureRangeUnit,
                    out conductivityRangeValue,
                    out conductivityRangeUnit,
                    out conductivityType,
                    out batteryLeft,
                    out lowBatteryWarning,
                    out firmwareVersion,
                    out fastSampleRateUnit,
                    out fastSampleRate,
                    out startTime,
                    out stopTime,
                    out totalisation,
                    out additionalFlag,
                    out instrumentNumber,
                    out serialInformation,
                    out datFileHeader))
                    return false;

                // Samples taken equal capacity minus free memory. For example, capacity 24000 and
                // 18000 left gives 6000, shown as "6000 / 24000".
                eventsInDataFile = capacity - memoryLeft;

                // Built before any UI work. An exception later in this method still leaves the new
                // snapshot in place even though the method returns false.
                m_locationLoggerSettings = new LocationLoggerSettings
                {
                    SerialNumber = serialNumber,
                    PressureRangeUnit = pressureRangeUnit,
                    PressureRangeValue = pressureRangeValue,
                    ConductivityRangeValue = conductivityRangeValue,
                    ConductivityRangeUnit = conductivityRangeUnit,
                    ConductivityType = conductivityType.ToString(),
                    Capacity = capacity,
                    AltitudeUnit = altitudeUnit,
                    AltitudeValue = altitudeValue,
                    SampleMethod = sampleMethod,
                    SampleRate = sampleRateValue,
                    FirmwareVersion = firmwareVersion,
                    Status = m_loggerStatus,
                    SamplesTaken = eventsInDataFile,
                    InstrumentNumber = instrumentNumber,
                    BatteryLeft = batteryLeft,
                    SerialInformation = serialInformation,
                    DatFileHeader = datFileHeader
                };

                if (lowBatteryWarning)
                {
                    //show message that battery is low
                    MessageBox.Show(AppStrings.appMsgLowBattery, ResourceManagerWrapper.MessageBoxTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }

                // The start time is formatted in the current UI culture; the stop time already
                // arrives as text.
                labelStartTimeValue.Text = startTime.ToString(Thread.CurrentThread.CurrentCulture);
                labelStopTimeValue.Text = stopTime;

                // Any other status leaves the label text empty, as ClearLoggerTab left it.
                switch (m_loggerStatus)
                {
                    case LoggerStatus.DiverStartedStop:
                        labelStatus.ForeColor = Color.Green;
                        labelStatus.Text = AppStrings.appLblLoggerStatusStarted;
                        break;
                    case LoggerStatus.DiverStopped:
                        labelStatus.ForeColor = Color.Red;
                        labelStatus.Text = AppStrings.appLblLoggerStatusStopped;
                        break;
                    case LoggerStatus.DiverFutureStart:
                        labelStatus.ForeColor = Color.Orange;
                        labelStatus.Text = AppStrings.appLblLoggerStatusFutureStart;
                        break;
                }

                // The null-conditional with ?? false hides license-dependent buttons when no
                // license object exists.
                toolStripButtonDiagnosticData.Visible = (ApplicationController.License?.EnableDiagnosticDataDownloadOption ?? false)
                                                        && (m_loggerController.Is19TDDiver() ||
                                                         m_loggerController.Is21TDDiver() ||
                                                         m_loggerController.Is19WithTypeID14() ||
                                                         m_loggerController.Is24CTDDiver());
                // Calibrate, Calibration history and their separator are shown together for 12, 17
                // and 24 CTD types only.
                toolStripButtonCalibrationHistory.Visible = toolStripButtonCalibrate.Visible = toolStripSeparatorCTD.Visible = (m_loggerController.Is12CTDDiver() || m_loggerController.Is17CTDDiver() || 
                                                                                                                             m_loggerController.Is24CTDDiver());
                toolStripButtonCertificate.Visible = (ApplicationController.License?.EnableCalibrationCertificateOption ?? false) && (m_loggerController.Is19TDDiver() ||
                                                                                                                                           m_loggerController.Is21TDDiver() ||
                                                                                                                                           m_loggerController.Is24CTDDiver());
                // Firmware update is also hidden when the form talks through a reading unit.
                toolStripButtonUpdateFirmware.Visible = (ApplicationController.License?.EnableFirmwareUpdateForDiver ?? false) && (m_loggerController.Is19TDDiver() || m_loggerController.Is21TDDiver() || m_loggerController.Is24CTDDiver()) &&
                                                        m_loggerController.ConnectedDevice == TypeOfConnectedDevice.DiverType;

                if (ApplicationController.License?.EnableUidProgramming ?? false)
                {
                    // The checkbox starts unchecked, so ProgramDiver writes the project UID unless
                    // the user opts in.
                    checkBoxProgramUid.Checked = false;
                    checkBoxProgramUid.Visible = true;
                    panelUidUtc.Visible = true;
                    // Characters 0–9 of InstrumentNumber hold the UID and characters 10–19 the UTC
                    // part, trimmed. A string shorter than 20 characters throws
                    // ArgumentOutOfRangeException, which the general catch reports.
                    textBoxUid.Text = m_locationLoggerSettings.InstrumentNumber.Substring(0, 10).Trim();
                    textBoxUtc.Text = m_locationLoggerSettings.InstrumentNumber.Substring(10, 10).Trim();
                }

                labelType.Text = typeString;
                // Text is set after DataSource so that binding, which can change the selection,
                // does not leave a different name in the box.
                comboBoxLocation.DataSource = LocationController.GetInstance().GetLocationNamesForDiverFormComboBox(location);
                comboBoxLocation.Text = location;
                LocationName = location;
                
                // Evaluates as ((CTD or 17 or 24) and unit not 3) or Is20DxtBaro. A CTD with unit
                // 1 gives true and the three-unit list. A CTD with unit 3 gives false and the
                // four-unit list, so index 3 stays selectable.
                bool isCTD = (m_loggerController.IsCTDDiver() 
                             || m_loggerController.Is17CTDDiver() 
                             || m_loggerController.Is24CTDDiver()) 
                             && sampleRateUnit != 3 || m_loggerController.Is20DxtBaro();

                SetSampleRateCTD(isCTD);

                // Only 17 and 24 CTD types get the shortened fast-rate list. Other Divers keep the
                // designer's four items, or whatever an earlier read left.
                if (m_loggerController.Is17CTDDiver()
                    || m_loggerController.Is24CTDDiver())
                {
                    SetFastSampleRate17And24CTD(true);
                }

                // Must come after SetSampleRateCTD, since Items.Clear drops the selection. An
                // index beyond the list throws, and the general catch reports it.
                comboBoxSampleRateUnit.SelectedIndex = sampleRateUnit;

                // An empty string maps to null so the box shows nothing instead of an invalid
                // number.
                textBoxSampleRateValue.NumericValue = sampleRateValue == "" ? null : sampleRateValue;

                comboBoxFastSampleRateUnit.SelectedIndex = fastSampleRateUnit;
                textBoxFastSampleRateValue.NumericValue = fastSampleRate == "" ? null : fastSampleRate;

                //Fill in combobox
                var methodCategory = m_loggerController.GetMethodCategory();
                // Suppresses ComboBoxSampleMethodValueChanged while the method list is rebound and
                // preselected.
                m_inInitialySettingPhase = true;
                comboBoxSampleMethod.DataSource = m_samplingMethodController.LoadMethodList(methodCategory);
                comboBoxSampleMethod.SelectedValue = sampleMethod;
                m_inInitialySettingPhase = false;
                comboBoxSampleMethod.Refresh();

                // Applies the method rules once with the final selection. For a pumping test this
                // overwrites the sample-rate unit and value just read from the Diver with the
                // method's base rate.
                ComboBoxSampleMethodValueChanged();

                // The threshold is set first; SetShresholdValue then clears it again if the method
                // is not event-based.
                textBoxThresholdValue.Text = thresholdValue;
                SetShresholdValue();
                // Hides and clears the sample-rate value when unit index 3 is selected.
                SetRateValue();


                textBoxAltitudeValue.Text = altitudeValue.ToString();
                labelAltitudeUnit.Text = altitudeUnit;
                labelSerialNumberValue.Text = serialNumber;
                ApplicationUnitSelections appUnitSelections = new ApplicationUnitSelections();
                appUnitSelections = ApplicationUnitController.GetInstance().CurrentApplicationUnits;
                string displayFormat;
                string appUnit;
                // For FlowMan or RainMan, the range stays in the Diver's own units, with flowman
                // digit formatting and the app unit's GuiName as label. For other Divers, the
                // value is converted from the Diver's unit to the app's pressure unit before
                // formatting.
                if (m_loggerController.IsFlowManOrRainMan())
                {
                    displayFormat = Utility.GetNumberOfDigitsForFlowman(pressureRangeValue.ToString());
                    appUnit = appUnitSelections.DiverPressureUnit.GuiName;
                }
                else
                {
                    appUnit = Utility.GetCorrespondingPressureRangeUnit(appUnitSelections.DiverPressureUnit.ExportName);
                    pressureRangeValue = UnitConvertWrapper.ConvertPressure(pressureRangeValue, pressureRangeUnit, appUnit);
                    displayFormat = Utility.GetNumberOfDigitsForPressureRange(pressureRangeValue, appUnit);
                }

                labelPressureRangeValue.Text = pressureRangeValue.ToString(displayFormat);
                labelPressureRangeUnit.Text = appUnit;

                // The list uses the culture's decimal separator. ConductivityCombBoxSelectIndex
                // parses the items with double.TryParse in the same culture, so values compare
                // correctly.
                PopulateCombBox(comboBoxConductivityRange, m_loggerController.GetConductivityRangeListWithCultureSeperator());
                ShowConductivityRangeAndType(conductivityRangeValue, conductivityRangeUnit, conductivityType,
                    m_loggerController.IsCTDDiver(), m_loggerController.Is12CTDDiver(), m_loggerController.Is17CTDDiver(), m_loggerController.Is24CTDDiver());

                textProgressBarSamplesTaken.ForeColor = Color.Red;
                UpdateProgressBar(textProgressBarSamplesTaken, eventsInDataFile, capacity, $"{eventsInDataFile} / {capacity}");
                UpdateProgressBar(textProgressBarBatteryLeft, batteryLeft, 100, $"{batteryLeft}%");

                // Altitude controls are shown only for Divers that report HasAltitude;
                // ClearLoggerTab hid them.
                ShowAltitude(m_loggerController.HasAltitude());

                labelFirmwareVersionValue.Text = firmwareVersion;

                // The 18 and 22 DXT-Baro types cannot be programmed here. AllowProgrammingDiver
                // also locks their location, method and rate.
                if (m_loggerController.Is18DxtBaro() || m_loggerController.Is22DxtBaro())
                {
                    toolStripButtonProgram.Enabled = false;
                }

                // panelTotalisation sits inside panelFastInterval in the designer, so it is only
                // seen while that panel is visible. The fast-interval panel is visible only for
                // averaging methods.
                if (m_loggerController.IsFlowManOrRainMan())
                {
                    NumericTextBoxTotalisation.Text = totalisation.ToString();
                    panelTotalisation.Visible = true;
                    panelTotalisation.BringToFront();
                    panelFastInterval.SendToBack();

                    NumericTextBoxFlow.BringToFront();
                    NumericTextBoxFlow.Visible = true;
                    textBoxFlowUnit.BringToFront();
                    textBoxFlowUnit.Visible = true;
                    //Actual data
                    NumericTextBoxFlow.Text = pressureRangeValue.ToString(displayFormat);
                    textBoxFlowUnit.Text = pressureRangeUnit;
                }
                else
                {
                    panelTotalisation.SendToBack();
                    panelFastInterval.BringToFront();
                    panelTotalisation.Visible = false;
                    NumericTextBoxFlow.SendToBack();
                    NumericTextBoxFlow.Visible = false;
                    textBoxFlowUnit.SendToBack();
                    textBoxFlowUnit.Visible = false;
                }

                LocationController locationController = LocationController.GetInstance();
                // The max end time of stored series for a known location lets partial downloads
                // start after the newest stored data. Without one it stays null, and DownloadData
                // starts from 2000-01-01.
                m_location = locationController.GetExistingLocation(location);
                m_maxEndTimeDataSeries = null;
                if (m_location != null)
                {
                    DataController dataController = DataController.GetInstance();
                    m_maxEndTimeDataSeries =
                        dataController.GetMaxEndTimeDataSeriesOnLocation(m_location.ID);
                }

                // Row height must be set before binding and column widths after it, because
                // AllCells sizing measures the bound values.
                SetRowHeightActualDataGridView();
                ReadDataAndPopulateDataGrid();
                SetColumnWidthsActualDataGridView();
               
                Ok = true;
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor; // some Windows XP computers need this command to restore cursor.
                return Ok;
            }
            catch (DiverNotSupportedException dnsEx)
            {
                ResourceManagerWrapper.ShowDiverNotSupportedError(dnsEx);
            }
            catch (DiverNotUnlockedException unlockException)
            {
                ResourceManagerWrapper.ShowDiverNotUnlockedError(unlockException);
            }
            catch (CommunicationException commEx)
            {
                // This clause order compiles, so none of the later Communication* types derive
                // from CommunicationException. Code that catches only CommunicationException, such
                // as DownloadData, does not catch them.
                ResourceManagerWrapper.ShowCommunicationError(commEx);
            }
            catch (CommunicationExceptionInvalidPort invalidportException)
            {
                ResourceManagerWrapper.ShowCommunicationErrorInvalidPort(invalidportException);
            }
            catch (CommunicationExceptionLostConnection comconlostException)
            {
                ResourceManagerWrapper.ShowCommunicationErrorLostConnection(comconlostException);
            }
            catch (CommunicationExceptionTimeOut comTimeoutException)
            {
                ResourceManagerWrapper.ShowCommunicationErrorTimeOut(comTimeoutException);
            }
            catch (CommunicationExceptionDiverNotConnected communicationExceptionDiverNotConnected)
            {
                ResourceManagerWrapper.ShowCommunicationErrorDiverNotConnected(
                    communicationExceptionDiverNotConnected, m_loggerController.LeakageCurrentSmartInterfaceCable);
            }
            catch (CommunicationExceptionCableDefect communicationExceptionCableDefect)
            {
                ResourceManagerWrapper.ShowCommunicationErrorCableDefect(communicationExceptionCableDefect,
                    m_loggerController.LeakageCurrentSmartInterfaceCable);
            }
            catch (DataBLException dataEx)
            {
                ResourceManagerWrapper.ShowDBError(dataEx.Message, dataEx);
            }
            catch (CustomBLException customEx)
            {
                ResourceManagerWrapper.ShowBLCustomError(customEx.Message, customEx);
            }
            catch (FileContentErrorException fileEx)
            {
                ResourceManagerWrapper.ShowCommonError(fileEx.PartOfError, fileEx);
            }
            catch (DiverNotSupportedInThisVersionException dsiventVEx)
            {
                ResourceManagerWrapper.ShowDiverNotSupportedInThisVersionError(dsiventVEx);
            }
            catch (CommunicationExceptionUnlockDataRead unlockDataReadException)
            {
                ResourceManagerWrapper.ShowCommunicationErrorUnlockDataRead(unlockDataReadException);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                // The cursor is reset only on failure; on success the caller resets it.
                if (!Ok)
                {
                    Cursor.Current = Cursors.Default;
                }
            }
            return Ok;
        }

        /// <summary>
        /// Only a SmartInterfaceCable or PlatinumFlowmanInterface is asked for firmware; any other
        /// unit reports that no info is available. The message shows the unit name and the last
        /// four characters of VidPid, which therefore must be at least four long.
        /// </summary>
        private void ReadFirmwareVersionReadingUnit(MachineInformation machineInformation)
        {
            machineInformation.GetUSBReadingUnitComPort();
            var usbReaderUnit = machineInformation.GetUsbReadingUnit;

            string firmwareVersion = null;

            if (usbReaderUnit.Type == TypeOfReadingUnit.SmartInterfaceCable
                || usbReaderUnit.Type == TypeOfReadingUnit.PlatinumFlowmanInterface)
            {
                firmwareVersion = m_loggerController.GetFirmwareVersionSmartInterfaceCable();
            }

            string message;
            if (firmwareVersion != null)
            {
                // The regex takes the first dotted number, so "x 2.10.3 y" yields "2.10.3". With
                // no match the message shows an empty version.
                Regex firmwareRegex = new Regex(@"\d+(\.\d+)+");
                Match firmwareMatch = firmwareRegex.Match(firmwareVersion);
                nLogger.Info("Firmware check - " + usbReaderUnit.VidPid + " - " + firmwareVersion);
                message =
                    $"{usbReaderUnit.Name} ({usbReaderUnit.VidPid.Substring(usbReaderUnit.VidPid.Length - 4, 4)}) {AppStrings.appFirmwareVersion}: {firmwareMatch}";
            }
            else
            {
                nLogger.Info("Firmware check " + usbReaderUnit.Name + " - " + usbReaderUnit.VidPid + " - no firmware version");
                message = $"{usbReaderUnit.Name} ({usbReaderUnit.VidPid.Substring(usbReaderUnit.VidPid.Length - 4, 4)}) {AppStrings.appMsgNoFirmwareInfo}";
            }
                
            MessageBox.Show(message, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

        /// <summary>
        /// ValueMember is type_id with the int value of ConductivityType. SelectedValue therefore
        /// unboxes back to the enum in ProgramDiver, and ShowConductivityRangeAndType can select by
        /// value.
        /// </summary>
        private void InitialComboBoxConductivityType()
        {
            m_conductivityTypes = new DataTable();
            m_conductivityTypes.Columns.Add(DATACOLUMNTYPEID, typeof(int));
            m_conductivityTypes.Columns.Add(DATACOLUMNCOMMANDSTRING, typeof(string));

            DataRow dataRow = m_conductivityTypes.NewRow();
            ConductivityType conductivityType = ConductivityType.Specific;
            dataRow[DATACOLUMNTYPEID] = (int)conductivityType;
            dataRow[DATACOLUMNCOMMANDSTRING] = GetConductivityTypeString(conductivityType);

            m_conductivityTypes.Rows.Add(dataRow);

            dataRow = m_conductivityTypes.NewRow();
            conductivityType = ConductivityType.Normal;
            dataRow[DATACOLUMNTYPEID] = (int)conductivityType;
            dataRow[DATACOLUMNCOMMANDSTRING] = GetConductivityTypeString(conductivityType);

            m_conductivityTypes.Rows.Add(dataRow);

            // Marks the rows unchanged, so the table holds no pending edits.
            m_conductivityTypes.AcceptChanges();

            comboBoxConductivitytype.DataSource = m_conductivityTypes;
            comboBoxConductivitytype.DisplayMember = DATACOLUMNCOMMANDSTRING;
            comboBoxConductivitytype.ValueMember = DATACOLUMNTYPEID;
        }

        /// <summary>
        /// Non-CTD Divers hide every conductivity control. For CTDs, 12, 17 and 24 types get an
        /// editable range combo box, while other CTD types show the range read-only in a label. All
        /// CTDs get the type combo box and unit label.
        /// </summary>
        private void ShowConductivityRangeAndType(double conductivityRangeValue,
            string conductivityRangeUnit, ConductivityType conductivityType, bool isCTD, bool is12CTD, bool is17CTD, bool is24CTD)
        {
            bool detected12And17CTD = is12CTD || is17CTD || is24CTD;
            labelConductivityRange.Visible = isCTD;
            labelConductivityRangeValue.Visible = !detected12And17CTD && isCTD;
            comboBoxConductivityRange.Visible = detected12And17CTD && isCTD;
            labelConductivityRangeUnit.Visible = isCTD;
            labelConductivityType.Visible = isCTD;
            comboBoxConductivitytype.Visible = isCTD;


            if (isCTD)
            {
                comboBoxConductivitytype.SelectedValue = (int)conductivityType;

                if (!detected12And17CTD)
                {
                    var displayFormat = Utility.GetNumberOfDigitsForConductivity(conductivityRangeValue, conductivityRangeUnit);
                    labelConductivityRangeValue.Text = conductivityRangeValue.ToString(displayFormat);
                }
                else
                {
                    ConductivityCombBoxSelectIndex(comboBoxConductivityRange, conductivityRangeValue);
                    // Recorded as accepted so the 300 warning does not fire for the value read
                    // from the Diver.
                    m_CurrentComboBoxConductivityRange = comboBoxConductivityRange.SelectedIndex;
                }
                labelConductivityRangeUnit.Text = conductivityRangeUnit;
            }
        }

        /// <summary>
        /// Maps combo-box positions for 17 and 24 CTDs: 0 Specific, 1 Normal, 2 High. Anything
        /// else, including -1, falls back to Normal.
        /// </summary>
        private ConductivityRange GetConductivityRangeForCTD17_24(int selectIndex)
        {
            if (selectIndex == 0)
                return ConductivityRange.mSpecific;
            if (selectIndex == 1)
                return ConductivityRange.mSNormal;
            if (selectIndex == 2)
                return ConductivityRange.mSHigh;
            return ConductivityRange.mSNormal;
        }

        /// <summary>
        /// An empty list leaves the existing items untouched, so the designer's resource items
        /// remain.
        /// </summary>
        private void PopulateCombBox(ComboBox combBox, ArrayList items)
        {
            int itemsCount = items.Count;
            if (itemsCount > 0)
            {
                combBox.Items.Clear();
                for (int i = 0; i < itemsCount; i++)
                {
                    combBox.Items.Add(items[i]);
                }
            }
        }

        /// <summary>
        /// Picks the last item whose parsed value equals the given value exactly, or index 0 if
        /// none does. An unparsable item counts as 0, so a 0 value could match it.
        /// </summary>
        private void ConductivityCombBoxSelectIndex(ComboBox comboBox, double conductivityRangeValue)
        {
            int itemCount = comboBox.Items.Count;
            if (itemCount > 0)
            {
                int selectIndex = 0;
                for (int i = 0; i < itemCount; i++)
                {
                    double.TryParse(comboBox.Items[i].ToString(), out double value);
                    if (value == conductivityRangeValue)
                    {
                        selectIndex = i;
                    }
                }
                comboBox.SelectedIndex = selectIndex;
            }
        }

        /// <summary>
        /// Maximum is set before Value so that a value above the old maximum, such as 30000 against
        /// the designer's 24000, is accepted.
        /// </summary>
        private void UpdateProgressBar(TextProgressBar textProgressBar, int value, int maximum, string label)
        {
            textProgressBar.Maximum = maximum;
            textProgressBar.Value = value;
            textProgressBar.Text = label;
        }

        private void ResetProgressBar(TextProgressBar textProgressBar)
        {
            textProgressBar.Text = "";
            textProgressBar.Value = 0;
            textProgressBar.Maximum = 100;
        }


        /// <summary>
        /// Empties every field, called before each read and on load. It runs
        /// EnableToolStripButtons(false) first, so change events raised while clearing cannot
        /// enable Program.
        /// </summary>
        private void ClearLoggerTab()
        {
            EnableToolStripButtons(false);
            labelType.Text = "";
            labelStatus.Text = "";
            labelSerialNumberValue.Text = "";
            ResetProgressBar(textProgressBarSamplesTaken);
            ResetProgressBar(textProgressBarBatteryLeft);
            labelFirmwareVersionValue.Text = "";
            labelPressureRangeValue.Text = "";
            labelPressureRangeUnit.Text = "";
            labelStartTimeValue.Text = "";
            labelStopTimeValue.Text = "";
            labelConductivityRangeUnit.Text = "";
            labelConductivityRangeValue.Text = "";
            // Setting SelectedValue to -1 leaves the combo boxes with no matching value selected.
            comboBoxConductivityRange.SelectedValue = -1;
            comboBoxConductivitytype.SelectedValue = -1;

            comboBoxLocation.Text = "";

            // An empty method list means no method is selected, so threshold and method-dependent
            // controls reset too.
            comboBoxSampleMethod.DataSource = m_samplingMethodController.LoadMethodList(MethodListCategory.Empty);
            comboBoxSampleMethod.SelectedIndex = -1;
            textBoxThresholdValue.Text = "";

            panelThreshold.Visible = false;

            textBoxSampleRateValue.Visible = true;
            textBoxSampleRateValue.NumericValue = null;
            // Index 0 always exists here, whether the three-unit or four-unit list is loaded.
            comboBoxSampleRateUnit.SelectedIndex = 0;

            textBoxAltitudeValue.Text = "";
            labelAltitudeUnit.Text = "";
            ShowAltitude(false);

            NumericTextBoxTotalisation.Enabled = false;

            var manualMeasurementController = ManualMeasurementController.GetInstance();

            manualMeasurementController.ClearActualValues();
            dataGridViewActualData.DataSource = manualMeasurementController.ActualValues;
            Application.DoEvents();
        }

        /// <summary>
        /// True means the logger is stopped: the button offers Start and the settings become
        /// editable. False shows Stop and locks the fields. 18 and 22 DXT-Baro types always keep
        /// location, method and rate locked.
        /// </summary>
        private void AllowProgrammingDiver(bool allowProgramming)
        {
            if(allowProgramming)
            {
                toolStripButtonStartStop.Text = AppStrings.appBtnLoggerStart;
                toolStripButtonStartStop.ToolTipText = AppStrings.appBtnLoggerStartToolTip;
                toolStripButtonStartStop.Image = Resources.Diver_Start_32;
            }
            else
            {
                toolStripButtonStartStop.Text = AppStrings.appBtnLoggerStop;
                toolStripButtonStartStop.ToolTipText = AppStrings.appBtnLoggerStopToolTip;
                toolStripButtonStartStop.Image = Resources.Diver_Stop_32;
            }
            comboBoxConductivityRange.Enabled = allowProgramming;
            comboBoxConductivitytype.Enabled = allowProgramming;
            textBoxThresholdValue.Enabled = allowProgramming;
            comboBoxFastSampleRateUnit.Enabled = allowProgramming;
            textBoxFastSampleRateValue.Enabled = allowProgramming;
            textBoxAltitudeValue.Enabled = allowProgramming;

            if (m_loggerController.Is18DxtBaro() || m_loggerController.Is22DxtBaro())
            {
                comboBoxLocation.Enabled = false;
                comboBoxSampleMethod.Enabled = false;
                textBoxSampleRateValue.Enabled = false;
                comboBoxSampleRateUnit.Enabled = false;
            }
            else
            {
                comboBoxLocation.Enabled = allowProgramming;
                comboBoxSampleMethod.Enabled = allowProgramming;
                textBoxSampleRateValue.Enabled = allowProgramming;
                comboBoxSampleRateUnit.Enabled = allowProgramming;
            }
        }

        private void ShowAltitude(bool bVisible)
        {
            textBoxAltitudeValue.Visible = bVisible;
            labelAltitude.Visible = bVisible;
            labelAltitudeUnit.Visible = bVisible;
        }

        /// <summary>
        /// Skipped while m_inInitialySettingPhase is set. A pumping-test method fixes the unit and
        /// value from its base rate and locks both. Other methods let them follow the method box's
        /// enabled state. It also sets fast-interval, threshold and label visibility.
        /// </summary>
        private void ComboBoxSampleMethodValueChanged()
        {
            if (m_inInitialySettingPhase)
                return;
            if (m_samplingMethodController.IsPumpingTest((string)comboBoxSampleMethod.SelectedValue))
            {
                comboBoxSampleRateUnit.Enabled = false;
                textBoxSampleRateValue.Enabled = false;
                // Set pmp unit and pmp value
                m_samplingMethodController.SetTempMethodByShortName((string)comboBoxSampleMethod.SelectedValue);
                string baseTimeValue = "";
                LoggerSampleRateUnit sampleRateUnit = LoggerSampleRateUnit.Second;
                // Splits the method's base sample rate into a unit enum and a value string. The
                // enum's int value is used directly as the combo-box index.
                SamplingMethod.GetUnitAndValueFromSampleRate(m_samplingMethodController.TempMethod.BaseSampleRate,
                    ref sampleRateUnit, ref baseTimeValue);
                comboBoxSampleRateUnit.SelectedIndex = (int)sampleRateUnit;
                textBoxSampleRateValue.NumericValue = baseTimeValue == "" ? null : baseTimeValue;
            }
            else
            {
                comboBoxSampleRateUnit.Enabled = comboBoxSampleMethod.Enabled;
                textBoxSampleRateValue.Enabled = comboBoxSampleMethod.Enabled;
            }

            // The fast-interval panel, and with it the totalisation panel inside it, appears only
            // for averaging methods.
            panelFastInterval.Visible =
                m_samplingMethodController.IsAveragingSampleMethod((string)comboBoxSampleMethod.SelectedValue);
            SetShresholdValue();

            // Event-based methods show the record-interval caption instead of the sample-rate
            // caption; both captions label the same input.
            if (m_samplingMethodController.IsEventBasedSampleMethod((string)comboBoxSampleMethod.SelectedValue))
            {
                labelSampleRate.Visible = false;
                labelRecordInterval.Visible = true;
            }
            else
            {
                labelSampleRate.Visible = true;
                labelRecordInterval.Visible = false;
            }
        }

        /// <summary>
        /// For non-event methods the threshold text is cleared, so ProgramDiver passes an empty
        /// threshold to WriteSampleMethod.
        /// </summary>
        private void SetShresholdValue()
        {
            if (SamplingMethodController.IsEventBase((string)comboBoxSampleMethod.SelectedValue))
            {
                textBoxThresholdValue.Enabled = comboBoxSampleMethod.Enabled;
                panelThreshold.Visible = true;
            }
            else
            {
                textBoxThresholdValue.Enabled = false;
                panelThreshold.Visible = false;
                textBoxThresholdValue.Text = "";
            }
        }

        /// <summary>
        /// Unit index 3 hides and clears the value box, so ProgramDiver sends an empty sample rate
        /// with that unit.
        /// </summary>
        private void SetRateValue()
        {
            if (comboBoxSampleRateUnit.SelectedIndex == 3)
            {
                textBoxSampleRateValue.Enabled = false;
                textBoxSampleRateValue.Visible = false;
                textBoxSampleRateValue.NumericValue = null;
            }
            else
            {
                textBoxSampleRateValue.Enabled = comboBoxSampleRateUnit.Enabled;
                textBoxSampleRateValue.Visible = true;
            }
        }

        /// <summary>
        /// Same rule as SetRateValue, applied to the fast-rate unit and value pair.
        /// </summary>
        private void SetRateValueForFastSample()
        {
            if (comboBoxFastSampleRateUnit.SelectedIndex == 3)
            {
                textBoxFastSampleRateValue.Enabled = false;
                textBoxFastSampleRateValue.Visible = false;
                textBoxFastSampleRateValue.NumericValue = null;
            }
            else
            {
                textBoxFastSampleRateValue.Enabled = comboBoxFastSampleRateUnit.Enabled;
                textBoxFastSampleRateValue.Visible = true;
            }
        }

        /// <summary>
        /// The method combo box gets its members here, so SelectedValue is the short_name string
        /// that the whole form casts to string. The form closes at once when the read filled
        /// neither the serial nor the firmware label and the diver button opened it.
        /// </summary>
        private void FormDiver_Load(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            toolStripButtonQuickProgram.Visible = ApplicationController.License?.EnableMultiProgramOption ?? false;
            nonCorruptDataToolStripMenuItem.Visible = ApplicationController.License?.EnableNonCorruptDownloadOption ?? false;

            comboBoxSampleMethod.DataSource = m_samplingMethodController.LoadMethodList(MethodListCategory.Empty);
            comboBoxSampleMethod.DisplayMember = "gui_name";
            comboBoxSampleMethod.ValueMember = "short_name";
            
            ClearLoggerTab();

            Cursor.Current = Cursors.WaitCursor;
            ReadSettings();
            if (labelSerialNumberValue.Text == "" && labelFirmwareVersionValue.Text == "" &&
                      m_FormMainWindowButtonClicked == ButtonClicked.diver)
            {
                Close();
            }
            else
            {
                // These NumericTextBox settings are applied after the first read and override the
                // designer values.
                NumericTextBoxTotalisation.AllowDecimal = false;
                NumericTextBoxFlow.AllowNegative = false;
                NumericTextBoxFlow.CheckPrecision = true;

                // On a virtual screen of 800x600 or smaller, scrolling keeps the fixed-size dialog
                // reachable.
                if (SystemInformation.VirtualScreen.Height <= 600 || SystemInformation.VirtualScreen.Width <= 800)
                {
                    AutoScroll = true;
                }
            }
        }

        /// <summary>
        /// Calculates row height of the actual datagridview, so the datagrid hight will be equal to the groupbox height ActualData
        /// </summary>
        private void SetRowHeightActualDataGridView()
        {
            // For example, a 120 px grid with a 20 px header gives 25 px rows, so four rows fill
            // the grid.
            var hight = dataGridViewActualData.Height - dataGridViewActualData.ColumnHeadersHeight;
            dataGridViewActualData.RowTemplate.Height = hight / 4;
        }

        private void SetColumnWidthsActualDataGridView()
        {
            // Indices follow the designer's column order: date/time, name, value, unit. The
            // sequence column at index 4 keeps its designer settings.
            dataGridViewActualData.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewActualData.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewActualData.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewActualData.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        private void ComboBoxSampleRateUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetRateValue();
            DisableStartButtton();
        }

        /// <summary>
        /// Runs every validation before writing anything; the first failure shows a message and
        /// returns false. The serial check refuses to write if a different Diver is now connected.
        /// Exceptions propagate to ToolStripButtonProgram_Click, while the finally block still
        /// restarts keep-alive.
        /// </summary>
        private bool ProgramDiver()
        {

            Cursor.Current = Cursors.WaitCursor;

            DxtKeepAliveOn_Off(false);

            try
            {
                // A null NumericValue becomes an empty string, which the controller's validators
                // and writers receive as is.
                string fastSampleRate = textBoxFastSampleRateValue.NumericValue == null
                    ? ""
                    : textBoxFastSampleRateValue.NumericValue.ToString();
                string sampleRate = textBoxSampleRateValue.NumericValue == null
                    ? ""
                    : textBoxSampleRateValue.NumericValue.ToString();

                if (!m_loggerController.GetSerialNumber().Equals(labelSerialNumberValue.Text))
                {
                    MessageBox.Show(AppStrings.appMsgDifferentDiver, ResourceManagerWrapper.MessageBoxTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return false;
                }
                var isValidLocationResponse = LocationController.IsValidLocationName(comboBoxLocation.Text);
                var isValidLocationName = isValidLocationResponse.IsValid;
                if (!isValidLocationName)
                {
                    MessageBox.Show(isValidLocationResponse.Reason, ResourceManagerWrapper.MessageBoxTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return false;
                }
                if (!m_samplingMethodController.IsValidThreshold((string)comboBoxSampleMethod.SelectedValue, textBoxThresholdValue.Text))
                {
                    MessageBox.Show(AppStrings.appMsgPercentageRange, ResourceManagerWrapper.MessageBoxTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return false;
                }
                // The CTD restriction on sampling units applies to CTD types other than 17.
                if (!m_samplingMethodController.IsValidSamplingUnit((LoggerSampleRateUnit)comboBoxSampleRateUnit.SelectedIndex, m_loggerController.IsCTDDiver() && !m_loggerController.Is17CTDDiver()))
                {
                    MessageBox.Show(AppStrings.appMsgIsValidSamplingUnitCTDDiver, ResourceManagerWrapper.MessageBoxTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return false;
                }
                if (!m_loggerController.IsValidSampleRate(sampleRate,
                    (LoggerSampleRateUnit)comboBoxSampleRateUnit.SelectedIndex))
                {
                    MessageBox.Show(AppStrings.appMsgSampleRateRange, ResourceManagerWrapper.MessageBoxTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return false;
                }

                if (!m_loggerController.IsValidAltitude(textBoxAltitudeValue.Text))
                {
                    MessageBox.Show(AppStrings.appMsgAltitudeRange, ResourceManagerWrapper.MessageBoxTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return false;
                }
                // Averaging methods are written with the fast rate and its unit. All other methods
                // are written with the threshold text.
                if (m_samplingMethodController.IsAveragingSampleMethod((string)comboBoxSampleMethod.SelectedValue))
                {
                    string errMessage = m_loggerController.IsValidFastSampleRate(fastSampleRate,
                        (LoggerSampleRateUnit)comboBoxFastSampleRateUnit.SelectedIndex, sampleRate,
                        (LoggerSampleRateUnit)comboBoxSampleRateUnit.SelectedIndex);
                    if (errMessage != "")
                    {
                        MessageBox.Show(errMessage, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        return false;
                    }

                    m_loggerController.WriteSampleMethod((string)comboBoxSampleMethod.SelectedValue, fastSampleRate,
                        (LoggerSampleRateUnit)comboBoxFastSampleRateUnit.SelectedIndex);
                }
                else
                {
                    m_loggerController.WriteSampleMethod((string)comboBoxSampleMethod.SelectedValue,
                        textBoxThresholdValue.Text);
                }

                m_loggerController.WriteSampleRate(sampleRate,
                    (LoggerSampleRateUnit)comboBoxSampleRateUnit.SelectedIndex);
                m_loggerController.WriteLocation(comboBoxLocation.Text);

                // With the checkbox ticked, the user's UID is written; otherwise the project's
                // DiverHub UID is written.
                if (checkBoxProgramUid.Checked)
                {
                    m_loggerController.WriteDiverHubUid(textBoxUid.Text);
                }
                else
                {
                    m_loggerController.WriteDiverHubUid(ProjectController.Instance.GetDiverHubUid());
                }

                m_loggerController.WriteAltitude(textBoxAltitudeValue.Text, labelAltitudeUnit.Text);

                // 17 and 24 CTDs map the index through GetConductivityRangeForCTD17_24. Other
                // types cast the index directly to ConductivityRange.
                if (comboBoxConductivityRange.SelectedItem != null)
                {
                    if (m_loggerController.Is17CTDDiver()
                        || m_loggerController.Is24CTDDiver())
                    {
                        m_loggerController.WriteConductivityRange(
                            GetConductivityRangeForCTD17_24(comboBoxConductivityRange.SelectedIndex),
                            labelConductivityRangeUnit.Text);
                    }
                    else
                    {
                        m_loggerController.WriteConductivityRange(
                            (ConductivityRange)comboBoxConductivityRange.SelectedIndex,
                            labelConductivityRangeUnit.Text);
                    }
                }

                if (comboBoxConductivitytype.SelectedItem != null)
                {
                    m_loggerController.WriteConductivityType((ConductivityType)comboBoxConductivitytype.SelectedValue);
                }

                // Pumping-test clusters and the display name are written only to these Diver
                // types.
                if (m_loggerController.IsMicroOrCeraDiver()
                    || m_loggerController.Is17CTDDiver()
                    || m_loggerController.Is21TDDiver()
                    || m_loggerController.Is24CTDDiver())
                {
                    if (m_samplingMethodController.IsPumpingTest((string)comboBoxSampleMethod.SelectedValue))
                    {
                        SamplingMethodController.GetInstance().SetTempMethodByShortName((string)comboBoxSampleMethod.SelectedValue);
                        m_loggerController.WriteNewSamplingMethodClusters(SamplingMethodController.GetInstance().TempMethod.MethodClusters.Values);
                        m_loggerController.WriteNewSamplingMethodDisplayName(comboBoxSampleMethod.Text);
                    }
                }

                if (m_loggerController.IsFlowManOrRainMan())
                {
                    if (!NumericTextBoxTotalisation.Text.Trim().Equals(string.Empty))
                    {
                        m_loggerController.WriteTotalisation(NumericTextBoxTotalisation.Text.Trim());
                    }

                    if (!NumericTextBoxFlow.Text.Trim().Equals(string.Empty))
                    {
                        // Parsed in the current culture, with 0 on failure. The value is then
                        // rewritten with the digit format derived from the typed text.
                        double.TryParse(NumericTextBoxFlow.Text.Trim(), out double newPressureRangeInGuiUnits);
                        var localizedString = NumericTextBoxFlow.Text.Trim();
                        var correctDigits = Utility.GetNumberOfDigitsForFlowman(localizedString);
                        m_loggerController.WritePressureRange(newPressureRangeInGuiUnits.ToString(correctDigits));
                    }
                }

                // Writes the location through AddLoggerLocation and records the resulting name.
                // The OR keeps an earlier true result.
                NewLocationAdded = m_loggerController.AddLoggerLocation(out var locationName) || NewLocationAdded;
                LocationName = locationName;
                LocationNameFontCaseUpdated = true;
                return true;
            }
            finally
            {
                DxtKeepAliveOn_Off(true);

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Each exit path removes both event handlers again so repeated calls do not stack
        /// subscriptions. Returns DataDownloadedFromDiver. CustomBLException and the last
        /// CommunicationException propagate to the caller.
        /// </summary>
        private bool DownloadData(DataDownloadMethod downloadDataMethod, TypeOfConnectedDevice typeOfConnectedDevice, int loggerTypeId, byte[] datFileHeader)
        {
            Cursor.Current = Cursors.WaitCursor;
            DataController dataController = DataController.GetInstance();
            dataController.Processing += DataController_EventProcessBar;
            m_loggerController.Downloading += LoggerController_EventProcessBar;
            DataDownloadedFromDiver = false;

            // Too little free space ends the call before any Diver traffic and returns false.
            if (!dataController.HasEnoughSpace())
            {
                MessageBox.Show(AppStrings.appMsgNotEnoughSpace, ResourceManagerWrapper.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                m_loggerController.Downloading -= LoggerController_EventProcessBar;
                dataController.Processing -= DataController_EventProcessBar;
                return DataDownloadedFromDiver;
            }

            string status = AppStrings.appStatusBarDownloading;
            toolStripStatusLabel.Text = status;

            toolStripProgressBarData.Visible = true;
            toolStripProgressBarData.Value = 0;
            statusStripDiver.Visible = true;
            buttonCancel.Visible = true;
            Application.DoEvents();
            Cursor.Current = Cursors.WaitCursor;

            int iProgress = 0;
            int iPreviousProgress = 0;
            string hexFileLocation = string.Empty;
            ExportDatFile exportDatFile = new ExportDatFile();

            int retryDownload = 0;
            int numberOfAttempts = 2;
            Baudrate diverBaudrate = dataController.GetMaxBaudRateForDataDownload();
            bool bRetry = false;
            bool errorNoData = false;
            bool fReadHeader = false;
            // With no stored series for this location, the download starts from 2000-01-01.
            DateTime dNewestDataInDiver = new DateTime(2000, 1, 1);

            var headerDataSection  = new DataSeriesSettings();

            if (m_maxEndTimeDataSeries.HasValue)
                dNewestDataInDiver = m_maxEndTimeDataSeries.Value;

            // Known diver with simple downloads so that they can be downloaded above the 9600 Bd firmware limit
            bool simpleDownloadMechanism = typeOfConnectedDevice == TypeOfConnectedDevice.DiverType
                                           && ( loggerTypeId == 14
                                                || loggerTypeId == 15
                                                || loggerTypeId == 16
                                                || loggerTypeId == 17
                                                || loggerTypeId == 19
                                                || loggerTypeId == 21
                                                || loggerTypeId == 24 )
                                           && downloadDataMethod == DataDownloadMethod.All;

            // Repeats while fewer than numberOfAttempts stalled attempts are counted and neither
            // bRetry nor errorNoData is set. bRetry is true when a download call returns false.
            while (retryDownload < numberOfAttempts && (bRetry == false && errorNoData == false))
            {
                try
                {
                    if (simpleDownloadMechanism)
                    {
                        nLogger.Info($"SimpleDataDownload - type ID: {loggerTypeId}; - retryDownload: {retryDownload}; headerRead: {fReadHeader}");

                        // fReadHeader is passed by ref, so a header read on one attempt is known
                        // to the next.
                        bRetry = !m_loggerController.DownloadDataSimple(dNewestDataInDiver, out iProgress, out exportDatFile, ref errorNoData,
                            diverBaudrate, ref fReadHeader, out headerDataSection, datFileHeader);
                        hexFileLocation = exportDatFile.Filename;
                    }
                    else
                    {
                        nLogger.Info($"DataDownload - type ID: {loggerTypeId}; - download method: {downloadDataMethod}; - retryDownload: {retryDownload}");

                        bRetry = !m_loggerController.DownloadData(downloadDataMethod, typeOfConnectedDevice,
                            dNewestDataInDiver, out iProgress, out hexFileLocation, m_dxtDownloadWorkaroundNeeded,
                            out errorNoData, diverBaudrate
                            );
                    }
                }
                catch (CustomBLException)
                {
                    statusStripDiver.Visible = false;
                    buttonCancel.Visible = false;
                    m_loggerController.Downloading -= LoggerController_EventProcessBar;
                    dataController.Processing -= DataController_EventProcessBar;
                    throw;
                }
                catch (CommunicationException)
                {
                    // On a communication error, only the last allowed attempt rethrows, after
                    // hiding the status strip. Earlier attempts retry at baud9k6.
                    if (retryDownload >= numberOfAttempts - 1)
                    {
                        statusStripDiver.Visible = false;
                        buttonCancel.Visible = false;
                        m_loggerController.Downloading -= LoggerController_EventProcessBar;
                        dataController.Processing -= DataController_EventProcessBar;
                        throw;
                    }
                    //try again the downloading with a lower speed
                    diverBaudrate = Baudrate.baud9k6;
                    continue;
                }
                catch
                {
                    // Any other exception is swallowed. Only the stall counter in finally, or a
                    // later flag, ends the loop.
                    continue;
                }
                finally
                {
                    // With every attempt if the progress is the same
                    // as in the previous attempt increment the retryDownload
                    // counter.
                    if (iProgress == iPreviousProgress)
                        retryDownload++;

                    // For example, attempts reporting 40 and then 40 again count one stall; a
                    // second stall ends the loop.
                    iPreviousProgress = iProgress;
                }
            }
            statusStripDiver.Visible = false;
            buttonCancel.Visible = false;
            // Keep-alive restarts before saving, which can take a while.
            DxtKeepAliveOn_Off(true);

            // The saving status appears only when the user did not press Cancel.
            if (!m_loggerController.CancelReadData)
            {
                status = AppStrings.appStatusBarSaving;
                toolStripStatusLabel.Text = status;
                toolStripProgressBarData.Value = 0;
                statusStripDiver.Visible = true;
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
            }

            // Saves only when the last download call did not report failure. SaveFileToDB returns
            // QA/QC log text, shown in a dialog when not empty.
            if (!bRetry)
            {
                string message = m_loggerController.SaveFileToDB(hexFileLocation, downloadDataMethod);
                if (message != "")
                {
                    FormShowLog log = new FormShowLog(AppStrings.appQAQCLogTitle, message);
                    log.ShowDialog();
                }

                if (m_loggerController.HasDataSeries())
                {
                    DataDownloadedFromDiver = true;
                    // Export runs only if data was saved and the project asks for export on
                    // download.
                    if (ProjectController.Instance.TempProject.ExportOnDownload)
                    {
                        status = AppStrings.appStatusBarExporting;
                        toolStripStatusLabel.Text = status;
                        toolStripProgressBarData.Value = 0;

                        Application.DoEvents();
                        Cursor.Current = Cursors.WaitCursor;

                        //Export
                        dataController.ExportDataSeries(m_loggerController.DataSeriesID, new ExportSettings());
                    }
                }
            }

            statusStripDiver.Visible = false;
            buttonCancel.Visible = false;
            // The cancel flag is cleared so the next operation does not start cancelled.
            m_loggerController.CancelReadData = false;
            m_loggerController.Downloading -= LoggerController_EventProcessBar;
            dataController.Processing -= DataController_EventProcessBar;
            Cursor.Current = Cursors.Default;

            return DataDownloadedFromDiver;
        }

        /// <summary>
        /// When called off the UI thread, it re-invokes itself through Invoke, which blocks until
        /// the UI thread has set the value.
        /// </summary>
        private void SetValueProgressBarMethod(int value)
        {
            if(InvokeRequired)
            {
                setValueProgressBarData d = SetValueProgressBarMethod;
                 Invoke(d, new object[] { value });
            }
            else
            {
                toolStripProgressBarData.Value = value;
            }
        }

        //event for the datadownload of diveroffice_bl.loggercontroller
        private void LoggerController_EventProcessBar(object sender, ProcessEventArgs e)
        {
            try
            {
                // Clamping to 1–100 keeps the second assignment, one lower, within 0–99. A percent
                // of 50 ends at 49, and 0 ends at 0.
                int iPosition = Utility.Clamp(e.Percent, 1, 100);
                toolStripProgressBarData.Value = iPosition;
                toolStripProgressBarData.Value = iPosition - 1;
                if (e.Message != "")
                {
                    toolStripStatusLabel.Text = e.Message;
                }
            }
            catch
            {
                toolStripProgressBarData = new ToolStripProgressBar();
            }
            // DoEvents lets a Cancel click be processed during the synchronous download; that
            // click sets CancelReadData.
            Application.DoEvents();
            buttonCancel.Focus();
        }

        //dummy event handler for the data export
        private void DataController_EventProcessBar(object sender, ProcessEventArgs e)
        {
        }

        /// <summary>
        /// When stopped, starts through FormStartLogger after validation. When started, asks before
        /// stopping. Either way the settings are re-read afterwards, and the finally block
        /// re-enables the toolbar.
        /// </summary>
        private void DoStartOrStop()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (!m_loggerController.GetSerialNumber().Equals(labelSerialNumberValue.Text))
                {
                    MessageBox.Show(AppStrings.appMsgDifferentDiver, ResourceManagerWrapper.MessageBoxTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
                // Characters 1–4 of the firmware string are parsed invariantly: "V1.21" gives
                // 1.21, which is below 1.22, so the clock offset is set. A parse failure gives 0
                // and also sets it.
                double.TryParse(m_locationLoggerSettings.FirmwareVersion.Substring(1, 4), NumberStyles.Any,
                    CultureInfo.InvariantCulture, out double firmwareVerCompareWith);
                if (firmwareVerCompareWith < 1.22)
                {
                    m_loggerController.SetClockOffset();
                }

                // A warning with the covered days, two decimals, appears only before a start;
                // answering No aborts.
                if (m_loggerController.IsSmallSampleMethodInterval && m_loggerController.IsLoggerStopped())
                {
                    if (MessageBox.Show(AppStrings.appMsgSampleMethodSmallInterval + " " +
                         m_loggerController.DaysForSampleMethodTimeRange.ToString("f02") + " " +
                         AppStrings.appMsgSampleRateDay +
                         Environment.NewLine + AppStrings.appMsgSampleMethodSmallIntervalContinual,
                         ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo,
                         MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        return;
                    }
                }

                if (m_loggerController.IsLoggerStopped())
                {
                    if (!m_samplingMethodController.IsValidSamplingUnit((LoggerSampleRateUnit)comboBoxSampleRateUnit.SelectedIndex, m_loggerController.IsCTDDiver() && !m_loggerController.Is17CTDDiver()))
                    {
                        MessageBox.Show(AppStrings.appMsgIsValidSamplingUnitCTDDiver, ResourceManagerWrapper.MessageBoxTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        return;
                    }

                    DxtKeepAliveOn_Off(false);

                    FormStartLogger formStartLogger = new FormStartLogger();
                    switch (formStartLogger.ShowDialog())
                    {
                        case DialogResult.OK:
                            // After a confirmed start, the location is added, the Diver re-read
                            // and the Data button reset, then keep-alive resumes.
                            NewLocationAdded = m_loggerController.AddLoggerLocation(out var _) || NewLocationAdded;
                            ReadLoggerSettings(out var _);
                            InitDataButton();
                            DxtKeepAliveOn_Off(true);
                            break;
                        // Abort from the start dialog is handled as a DXT timeout: the timer stops
                        // and the form shows the timeout state.
                        case DialogResult.Abort:
                            timerKeepDxtAlive.Stop();
                            DxtTimeoutGuiUpdate();
                            MessageBox.Show(AppStrings.appMsgDxtConnectionTimedOut,
                                ResourceManagerWrapper.MessageBoxTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            break;
                        case DialogResult.Cancel:
                            DxtKeepAliveOn_Off(true);
                            break;
                    }

                    return;
                }

                if (MessageBox.Show(AppStrings.appMsgStopLogger, ResourceManagerWrapper.MessageBoxTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation,
                    MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                {
                    return;
                }

                DxtKeepAliveOn_Off(false);

                m_loggerController.StopLogger();

                // For an 18 DXT-Baro, one keep-alive is sent after the stop, with
                // m_KeepAliveInterval as its argument.
                if (m_loggerController.Is18DxtBaro())
                {
                    toolStripStatusLabel.Text = "Stopping the DXT-Baro";
                    m_loggerController.KeepDxtAlive(m_KeepAliveInterval);
                }
                ReadLoggerSettings(out var _);

                DxtKeepAliveOn_Off(true);
            }
            catch (CommunicationException commStopEx)
            {
                ResourceManagerWrapper.ShowCommunicationError(commStopEx);
            }
            catch (DataBLException dataStopEx)
            {
                ResourceManagerWrapper.ShowDBError(dataStopEx.Message, dataStopEx);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                EnableToolStripButtons(true);
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Clears the conductivity selection state, then reads. On success it enables the toolbar,
        /// sets up the Data button, sizes buttons and checks firmware. On failure only Settings,
        /// Close and Help remain usable, so the user can retry.
        /// </summary>
        private bool ReadSettings()
        {
            Cursor.Current = Cursors.WaitCursor;
            EnableToolStripButtons(false);
            
            DxtKeepAliveOn_Off(false);

            m_CurrentComboBoxConductivityRange = -1;

            bool readSucceed = ReadLoggerSettings(out var _);
            if (readSucceed)
            {
                EnableToolStripButtons(true);
                InitDataButton();
                ResizeToolStripButtons();
                CheckFirmwareVersion();
            }
            else
            {
                toolStripButtonSettings.Enabled = true;
                buttonClose.Enabled = true;
            }
            
            DxtKeepAliveOn_Off(true);

            Cursor.Current = Cursors.Default;
            return readSucceed;
        }

        /// <summary>
        /// Only a direct connection can be updated. A type with bundled firmware qualifies when the
        /// Diver's version is lower and the bundled file's hash is valid; otherwise the flag is
        /// cleared.
        /// </summary>
        private void CheckFirmwareVersion()
        {
            if (m_loggerController.ConnectedDevice == TypeOfConnectedDevice.ReadingUnitType)
            {
                // cannot upgrade via reading unit
                m_firmwareUpdateAvailable = false;
                return;
            }

            string firmwareName;
            short firmwareVersionAvailable;
            switch (m_loggerController.TypeID)
            {
                case (int)TypeID.Type19_DiverCond:
                    m_firmwareCode = Resources.DiverV124;
                    firmwareName = "DiverV124.txt";
                    firmwareVersionAvailable = 124;
                    break;
                case (int)TypeID.Type21_DiverCond:
                    m_firmwareCode = Resources.Diver_DI8xx_s_V124;
                    firmwareName = "Diver-DI8xx-s-V124.txt";
                    firmwareVersionAvailable = 124;
                    break;
                case (int)TypeID.Type24_CTD:
                    m_firmwareCode = Resources.CTD_DiverV115;
                    firmwareName = "CTD-DiverV115.txt";
                    firmwareVersionAvailable = 115;
                    break;
                default:
                    m_firmwareUpdateAvailable = false;
                    return;
            }
            // Removing "V" and "." turns "V1.23" into 123, which is below 124, so an update is
            // offered. An unparsable string gives 0 and is also treated as older.
            short.TryParse(Regex.Replace(m_locationLoggerSettings.FirmwareVersion, "[V.]", ""),
                out short currentVersion);
            if (currentVersion >= firmwareVersionAvailable)
            {
                m_firmwareUpdateAvailable = false;
                return;
            }

            // A bundled file with a bad hash shows a warning and is never offered.
            if (Firmware.ValidateHashFromFirmware(m_firmwareCode, m_loggerController.TypeID, firmwareName) !=
                Firmware.FirmwareHashStatus.Ok)
            {
                MessageBox.Show(AppStrings.msgFirmwareFileIsInvalid, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                nLogger.Info($"Invalid hash for fimrware {firmwareName} when connecting to Diver serial no {m_locationLoggerSettings.SerialNumber}.");
                m_firmwareUpdateAvailable = false;
                return;
            }
            nLogger.Info($"Diver serial no {m_locationLoggerSettings.SerialNumber} with firmware version {m_locationLoggerSettings.FirmwareVersion} can be updated to {Regex.Match(firmwareName, "V[0-9][0-9][0-9]")}.");
            m_firmwareUpdateAvailable = true;
        }

        private void OpenHelp()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The manual's file name is fixed here; any failure to open it shows the
                // help-not-found error.
                HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.45.html");
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowBLCustomError(AppStrings.appMsgHelpFileNotFound, ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Warns when the user moves, from a known different index, to an item containing "300".
        /// Cancel sets the old index back, which re-enters this handler: the flag is now set, so no
        /// dialog appears, the old index is recorded, and the flag clears if that item lacks "300".
        /// </summary>
        private void ComboBoxConductivityRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxConductivityRange.SelectedItem.ToString().Contains("300") && m_CurrentComboBoxConductivityRange != -1
                && comboBoxConductivityRange.SelectedIndex != m_CurrentComboBoxConductivityRange && m_msg300mSWarningGiven == false)
            {
                m_msg300mSWarningGiven = true;

                if (DialogResult.Cancel == MessageBox.Show(AppStrings.msgCalibrationAbove120mS + "\n" + AppStrings.msgGeneralDoYouWantToContinue, ResourceManagerWrapper.MessageBoxTitle,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1))
                {
                    comboBoxConductivityRange.SelectedIndex = m_CurrentComboBoxConductivityRange;
                    return;
                }
            }
            // Recorded only after the warning is accepted or not needed.
            m_CurrentComboBoxConductivityRange = comboBoxConductivityRange.SelectedIndex;

            if (!comboBoxConductivityRange.SelectedItem.ToString().Contains("300"))
                m_msg300mSWarningGiven = false;

            DisableStartButtton();
        }

        private void ComboBoxConductivitytype_SelectedIndexChanged(object sender, EventArgs e)
        {
            DisableStartButtton();
        }

        /// <summary>
        /// Active only after EnableToolStripButtons(true). Any edit forces the user to program the
        /// Diver before Start is available again.
        /// </summary>
        private void DisableStartButtton()
        {
            if (m_UpdateStartStopAndProgramButton)
            {
                toolStripButtonStartStop.Enabled = false;
                toolStripButtonProgram.Enabled = true;
            }
        }

        private void TextBoxThresholdValue_TextChanged(object sender, EventArgs e)
        {
            DisableStartButtton();
        }

        private void TextBoxSampleRateValue_TextChanged(object sender, EventArgs e)
        {
            DisableStartButtton();
        }

        private void ComboBoxSampleRateUnit_TextChanged(object sender, EventArgs e)
        {
            DisableStartButtton();
        }

        private void TextBoxAltitudeValue_TextChanged(object sender, EventArgs e)
        {
            DisableStartButtton();
        }

        private void ComboBoxSampleMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBoxSampleMethodValueChanged();
            DisableStartButtton();
        }

        private void ButtonHelp_Click(object sender, EventArgs e)
        {
            OpenHelp();
        }

        private void ToolStripButtonSettings_Click(object sender, EventArgs e)
        {
            // Re-reads the Diver; on success the firmware update prompt runs again.
            if (ReadSettings())
            {
                AskUserToUpdateDiverFirmware();
            }
        }

        private void ToolStripButtonData_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            EnableToolStripButtons(false);
            //Used for the automatic search for a Minidiver (Usb/Comport)
            MachineInformation.GetInstance().ReadingUnitRemoved = true;
            try
            {
                DxtKeepAliveOn_Off(false);

                // Short-circuit order: re-read for a fresh dat-file header, then download. The
                // form closes only after a successful download over a direct Diver connection.
                if (ReadLoggerSettings(out var datFileHeader)
                    && DownloadData(m_DataDownloadMethod, m_loggerController.ConnectedDevice, m_loggerController.TypeID, datFileHeader)
                    && m_loggerController.ConnectedDevice == TypeOfConnectedDevice.DiverType)
                {
                    Close();
                }

                DxtKeepAliveOn_Off(true);
            }
            catch (CommunicationException c)
            {
                ResourceManagerWrapper.ShowCommunicationError(c);
            }
            catch (DataBLException dataEx)
            {
                ResourceManagerWrapper.ShowDBError(dataEx.Message, dataEx);
            }
            catch (CustomBLException cEx)
            {
                MessageBox.Show(AppStrings.msgDiverDataCouldNotBeWrittenToFile + "\r\n" + cEx.Message,
                    ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            catch (FileContentErrorException fileEx)
            {
                MessageBox.Show(fileEx.Message,
                    ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                statusStripDiver.Visible = false;
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                EnableToolStripButtons(true);
                Cursor = Cursors.Default;
            }
        }

        private void ToolStripButtonStartStop_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = DialogResult.Yes;
            // If the Diver has backup memory and the current method does not start with "T", the
            // user must confirm before Start or Stop proceeds.
            if (m_loggerController.BackupMemoryAvailable() && !m_locationLoggerSettings.SampleMethod.StartsWith("T"))
            {
                dialogResult = MessageBox.Show(
                    AppStrings.appMsgBackupDataNotAvailableWithSampleMethod + "\r\n" + AppStrings.msgGeneralDoYouWantToContinue,
                    ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
            if (dialogResult == DialogResult.Yes)
            {
                DoStartOrStop();
            }
        }

        private void ToolStripButtonProgram_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            EnableToolStripButtons(false);

            try
            {
                // The Diver is re-read only after a successful program, so the form shows what was
                // actually written.
                if (ProgramDiver())
                {
                    ReadLoggerSettings(out var _);
                }
            }
            catch (CommunicationException commEx)
            {
                ResourceManagerWrapper.ShowCommunicationError(commEx);
            }
            catch (DataBLException dataEx)
            {
                ResourceManagerWrapper.ShowDBError(dataEx.Message, dataEx);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                EnableToolStripButtons(true);
                // Program is disabled again until the next edit calls DisableStartButtton.
                toolStripButtonProgram.Enabled = false;
                this.Cursor = Cursors.Default;
            }
        }

        private void ToolStripButtonCalibrationHistory_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Keep-alive pauses while the history dialog talks to the Diver.
            DxtKeepAliveOn_Off(false);

            FormCalibrationHistory calibrationHistory = new FormCalibrationHistory();
            try
            {
                if (!m_loggerController.GetSerialNumber().Equals(labelSerialNumberValue.Text))
                {
                    MessageBox.Show(AppStrings.appMsgDifferentDiver, ResourceManagerWrapper.MessageBoxTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                calibrationHistory.ShowDialog();
                m_DxtTimedOut = calibrationHistory.DxtTimedOut;
                // Keep-alive resumes unless the dialog reported a timeout, in which case the form
                // switches to the timeout state.
                DxtKeepAliveOn_Off(!m_DxtTimedOut);
                if (m_DxtTimedOut)
                {
                    DxtTimeoutGuiUpdate();
                }
            }
            catch (CommunicationException commEx)
            {
                ResourceManagerWrapper.ShowCommunicationError(commEx);
                m_DxtTimedOut = false;
                DxtTimeoutGuiUpdate();
            }
            catch (DataBLException dataEx)
            {
                ResourceManagerWrapper.ShowDBError(dataEx.Message, dataEx);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                calibrationHistory.Dispose();
                this.Cursor = Cursors.Default;
            }
        }

        private void ToolStripButtonCalibrate_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (!m_loggerController.GetSerialNumber().Equals(labelSerialNumberValue.Text))
                {
                    MessageBox.Show(AppStrings.appMsgDifferentDiver, ResourceManagerWrapper.MessageBoxTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                // Types 12 and 17 get an extra confirmation before calibrating; other CTD types go
                // straight to the stopped check.
                if ((m_loggerController.TypeID == (int)TypeID.Type12_CTD) || (m_loggerController.TypeID == (int)TypeID.Type17_CTD))
                {
                    if (DialogResult.Cancel ==
                        MessageBox.Show(AppStrings.appMsgCalibrationWarn, ResourceManagerWrapper.MessageBoxTitle,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1))
                    {
                        return;
                    }
                }
                // Calibration opens only for a stopped logger; otherwise the user is told to stop
                // it first.
                if (m_loggerController.IsLoggerStopped())
                {
                    nLogger.Info($"Start conductivity calibration for CTD-Diver: {labelSerialNumberValue}");
                    FormCalibration formCalibration =
                        new FormCalibration(m_loggerController.TypeID);
                    formCalibration.ShowDialog();
                }
                else
                {
                    MessageBox.Show(AppStrings.appMsgCalibrationStopDiver, ResourceManagerWrapper.MessageBoxTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
            }
            catch (CommunicationException commEx)
            {
                ResourceManagerWrapper.ShowCommunicationError(commEx);
            }
            catch (DataBLException dataEx)
            {
                ResourceManagerWrapper.ShowDBError(dataEx.Message, dataEx);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void ButtonRefresh_Click(object sender, EventArgs e)
        {
            bool isSameLogger = false;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // A different serial means another Diver is attached, so everything is re-read.
                // For the same Diver only the actual-value grid is refreshed.
                if (!m_loggerController.GetSerialNumber().Equals(labelSerialNumberValue.Text))
                {
                    ReadSettings();
                }
                else
                {
                    isSameLogger = true;
                    ReadDataAndPopulateDataGrid();
                }
            }
            catch (CommunicationException commException)
            {
                // Communication errors while refreshing the same Diver's readings are dropped
                // silently.
                if (isSameLogger == false)
                {
                    ResourceManagerWrapper.ShowCommunicationError(commException);
                }
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void ToolStripButtonHelp_Click(object sender, EventArgs e)
        {
            OpenHelp();
        }

        private void FormDiver_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on in the designer, so these keys reach the form even when a child
            // control has focus.
            if (e.KeyCode == Keys.F1)
            {
                OpenHelp();
            }
            // F5 behaves like the Settings button: re-read, then the firmware prompt on success.
            if (e.KeyCode == Keys.F5 && ReadSettings())
            {
                AskUserToUpdateDiverFirmware();
            }
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            // The BL reads this flag during downloads, which see the click through the DoEvents
            // calls in the progress handler.
            m_loggerController.CancelReadData = true;
            Cursor.Current = Cursors.Default;
        }

        private void ComboBoxFastSampleRateUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetRateValueForFastSample();
            DisableStartButtton();
        }

        /// <summary>
        /// Rebuilds the unit list from the designer's resource strings. CTD settings get the first
        /// three units; others get all four, including index 3.
        /// </summary>
        private void SetSampleRateCTD(bool isCTD)
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormDiver));
            comboBoxSampleRateUnit.Items.Clear();
            if (isCTD)
                comboBoxSampleRateUnit.Items.AddRange(new object[]
                {
                    resources.GetString("comboBoxSampleRateUnit.Items"),
                    resources.GetString("comboBoxSampleRateUnit.Items1"),
                    resources.GetString("comboBoxSampleRateUnit.Items2"),
                });

            else
                comboBoxSampleRateUnit.Items.AddRange(new object[]
                {
                    resources.GetString("comboBoxSampleRateUnit.Items"),
                    resources.GetString("comboBoxSampleRateUnit.Items1"),
                    resources.GetString("comboBoxSampleRateUnit.Items2"),
                    resources.GetString("comboBoxSampleRateUnit.Items3")
                });
        }

        /// <summary>
        /// Only called with true in this form, giving the three-unit fast-rate list for 17 and 24
        /// CTDs.
        /// </summary>
        private void SetFastSampleRate17And24CTD(bool isCTD)
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormDiver));
            comboBoxFastSampleRateUnit.Items.Clear();
            if (isCTD)
            {
                comboBoxFastSampleRateUnit.Items.AddRange(new object[]
                {
                    resources.GetString("comboBoxFastSampleRateUnit.Items"),
                    resources.GetString("comboBoxFastSampleRateUnit.Items1"),
                    resources.GetString("comboBoxFastSampleRateUnit.Items2"),
                });
            }
            else
            {
                comboBoxFastSampleRateUnit.Items.AddRange(new object[]
                {
                    resources.GetString("comboBoxFastSampleRateUnit.Items"),
                    resources.GetString("comboBoxFastSampleRateUnit.Items1"),
                    resources.GetString("comboBoxFastSampleRateUnit.Items2"),
                    resources.GetString("comboBoxFastSampleRateUnit.Items3")
                });
            }
        }

        private void FormDiver_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops keep-alive so no tick fires after the form closes; the flag set next lets the
            // reading-unit search run again.
            StopAllTimers();
            MachineInformation.GetInstance().ReadingUnitRemoved = true;
        }

        private void TextBoxFastSampleRateValue_NumericValueChanged(object sender, EventArgs e)
        {
            DisableStartButtton();
        }

        private void ComboBoxLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            DisableStartButtton();
        }

        private void ComboBoxLocation_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (((Equals(e.KeyChar, (char)47)) || //"/"
             (Equals(e.KeyChar, (char)92)) || // "\"
             (Equals(e.KeyChar, (char)58)) || // ":"
             (Equals(e.KeyChar, (char)42)) || // "*"
             (Equals(e.KeyChar, (char)63)) || // "?"
             (Equals(e.KeyChar, (char)34)) || // """
             (Equals(e.KeyChar, (char)60)) || // "<"
             (Equals(e.KeyChar, (char)62)) || // ">"
             (Equals(e.KeyChar, (char)255)) || // "ÿ"
             (Equals(e.KeyChar, (char)124)))) // "|"
            {
                // Marking the key handled drops the typed character. Pasted text is not filtered
                // here; ProgramDiver still checks the name with IsValidLocationName.
                e.Handled = true;
                return;
            }
        }

        private void ComboBoxLocation_TextChanged(object sender, EventArgs e)
        {
            DisableStartButtton();
            // Any location edit disables real-time data until the toolbar is next re-enabled.
            toolStripButtonRealTimeData.Enabled = false;

            string text = comboBoxLocation.Text;
            // If the Diver cannot store 2-byte characters, they are stripped and a warning shown.
            // Setting Text raises this event again, but the second pass finds nothing to remove,
            // so it does not loop.
            if (!LoggerController.GetInstance().DoesLoggerSupport2BytesLocationName())
            {
                var result = Utility.Remove2ByteCharacters(text);
                if (result.removed)
                {
                    comboBoxLocation.Text = result.value;
                    ResourceManagerWrapper.ShowWarningMessage(AppStrings.appWarningSupportSpecialCharacters,
                            new Exception(AppStrings.appWarningSupportSpecialCharacters));
                }
            }
        }

        private void ToolStripButtonQuickProgram_Click(object sender, EventArgs e)
        {
            FormQuickProgram formQuick = new FormQuickProgram();
            // Yes from quick programming counts as a new location; the form then re-reads the
            // attached Diver.
            if (DialogResult.Yes == formQuick.ShowDialog())
            {
                NewLocationAdded = true;
            }

            formQuick.Dispose();
            ReadSettings();
        }

        /// <summary>
        /// Acts only on reading-unit connections; with a direct Diver it returns at once. Each call
        /// resets the tick counter, the full bar and the timeout text, and shows the status strip
        /// only while keep-alive is on.
        /// </summary>
        private void DxtKeepAliveOn_Off(bool On)
        {
            //This session Keep Alive works only for Eco10
            if (!m_loggerController.ConnectedDevice.Equals(TypeOfConnectedDevice.ReadingUnitType))
                return;

            timerKeepDxtAlive.Enabled = On;
            if (On)
                timerKeepDxtAlive.Start();
            else
                timerKeepDxtAlive.Stop();

            statusStripDiver.Visible = On;

            m_NumberOfKeepAliveActions = 0;
            toolStripProgressBarData.Value = 100;
            toolStripStatusLabel.Text = string.Format(AppStrings.appDxtTimeout, (5 * m_NumberOfSuccessiveKeepAliveActionsAllowed));
        }

        private void StopAllTimers()
        {
            DxtKeepAliveOn_Off(false);
        }

        /// <summary>
        /// Calls KeepDxtAlive only while the count is below the allowance minus one. A missed
        /// answer, a swallowed exception, or reaching the limit stops the timer and shows the
        /// timeout. With 60 allowed, tick 60 is never sent, so a session ends after 59 answered
        /// ticks.
        /// </summary>
        private void TimerKeepDxtAlive_Tick(object sender, EventArgs e)
        {
            bool dxtAnswer = false;

            try
            {
                if (m_NumberOfKeepAliveActions < m_NumberOfSuccessiveKeepAliveActionsAllowed - 1)
                {
                    dxtAnswer = m_loggerController.KeepDxtAlive(m_loggerController.DiverGateTimeOut);
                }
            }
            catch { }
            finally
            {
                if (dxtAnswer && ++m_NumberOfKeepAliveActions < m_NumberOfSuccessiveKeepAliveActionsAllowed)
                {
                    // Integer arithmetic: after 15 of 60 ticks the bar shows 100 − 25 = 75, and
                    // the text 5 × 45 = 225.
                    int pbPos = 100 - 100 * m_NumberOfKeepAliveActions / m_NumberOfSuccessiveKeepAliveActionsAllowed;

                    if (pbPos > 100)
                        pbPos = 100;
                    if (pbPos < 0)
                        pbPos = 0;

                    toolStripProgressBarData.Value = pbPos;
                    toolStripStatusLabel.Text = string.Format(AppStrings.appDxtTimeout, (5 * (m_NumberOfSuccessiveKeepAliveActionsAllowed - m_NumberOfKeepAliveActions)));
                }
                else
                {
                    timerKeepDxtAlive.Stop();
                    DxtTimeoutGuiUpdate();
                    MessageBox.Show(AppStrings.appMsgDxtConnectionTimedOut,
                        ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
        }

        /// <summary>
        /// Leaves only Close and Help usable and shows the timeout text with a warning icon in
        /// place of the progress bar.
        /// </summary>
        private void DxtTimeoutGuiUpdate()
        {
            statusStripDiver.Visible = true;
            toolStripStatusLabel.Visible = true;
            toolStripStatusLabel.Text = AppStrings.appMsgDxtConnectionTimedOut;
            toolStripStatusWarningImage.Visible = true;
            toolStripProgressBarData.Visible = false;
            EnableToolStripButtons(false, true, false);
            m_DxtTimedOut = true;
        }

        private void ToolStripButtonRealTimeData_Click(object sender, EventArgs e)
        {
            FormRealTimeDiverData formRealTimeDiverData = new FormRealTimeDiverData(comboBoxLocation.Text, m_locationLoggerSettings, m_loggerController);

            // Through a reading unit, keep-alive pauses during the window. OK resumes it and Abort
            // switches to the timeout state. Any other result leaves it off.
            if (m_loggerController.ConnectedDevice == TypeOfConnectedDevice.ReadingUnitType)
            {

                DxtKeepAliveOn_Off(false);

                DialogResult dlgRes = formRealTimeDiverData.ShowDialog();

                if (dlgRes == DialogResult.OK)
                {
                    DxtKeepAliveOn_Off(true);
                }
                else if (dlgRes == DialogResult.Abort)
                {
                    DxtTimeoutGuiUpdate();
                }
            }
            else
            {
                formRealTimeDiverData.ShowDialog();
            }

        }

        /// <summary>
        /// The saved method is read from the user settings. A method not available on this logger
        /// falls back to All in memory only; the saved setting is left as it was.
        /// </summary>
        private void InitDataButton()
        {
            //Method: AllData, NewData, Backup
            m_DataDownloadMethod = Settings.Default.DataDownLoadMethod;

            //uncheck the items
            foreach (ToolStripMenuItem item in toolStripDropDownButtonDataDownloadMethods.DropDownItems.Cast<object>().Select(item => item as ToolStripMenuItem).Where(e => e != null))
            {
                // All items are first reset to visible and unchecked; the rules below then hide
                // what this Diver does not support.
                item.Visible = true;
                item.Checked = false;
            }

            nonCorruptDataToolStripMenuItem.Visible = ApplicationController.License?.EnableNonCorruptDownloadOption ?? false;
            allDataToolStripMenuItem.Text = AppStrings.appDiverDataDownloadMethodAll;
            lastDataToolStripMenuItem.Text = AppStrings.appDiverDataDownloadMethodNew;
            backupDataToolStripMenuItem.Text = AppStrings.appDiverDataDownloadMethodBackup;

            // Backup downloads need backup memory and a direct connection; otherwise a saved
            // Backup choice falls back to All.
            if (!m_loggerController.BackupMemoryAvailable() || (m_loggerController.ConnectedDevice == TypeOfConnectedDevice.ReadingUnitType))
            {
                backupDataToolStripMenuItem.Visible = false;
                backupDataToolStripMenuItem.Checked = false;

                if (m_DataDownloadMethod == DataDownloadMethod.Backup)
                {
                    m_DataDownloadMethod = DataDownloadMethod.All;
                }
            }
            // Without partial download support, a saved New choice falls back to All.
            if (!m_loggerController.AllowPartialDataDownload())
            {
                lastDataToolStripMenuItem.Visible = false;
                lastDataToolStripMenuItem.Checked = false;
                if (m_DataDownloadMethod == DataDownloadMethod.New)
                {
                    m_DataDownloadMethod = DataDownloadMethod.All;
                }
            }
            // Method3 has no fallback here, even when the license hides its menu item.
            switch (m_DataDownloadMethod)
            {
                case DataDownloadMethod.New:
                    toolStripButtonData.Text = AppStrings.appDiverDataDownloadMethodNew;
                    lastDataToolStripMenuItem.Checked = true;
                    break;
                case DataDownloadMethod.Backup:
                    toolStripButtonData.Text = AppStrings.appDiverDataDownloadMethodBackup;
                    backupDataToolStripMenuItem.Checked = true;
                    break;
                case DataDownloadMethod.Method3:
                    toolStripButtonData.Text = AppStrings.appDiverDataDownloadMethodNonCorrupt;
                    nonCorruptDataToolStripMenuItem.Checked = true;
                    break;
                default:
                    toolStripButtonData.Text = AppStrings.appDiverDataDownloadMethodAll;
                    allDataToolStripMenuItem.Checked = true;
                    break;
            }

            //Image on dropdown button is based on selected sub menu Item
            SetDataButtonImage();
        }

        /// <summary>
        /// The Data button image follows the current method, with All's image as the default.
        /// </summary>
        private void SetDataButtonImage()
        {
            switch (m_DataDownloadMethod)
            {
                case DataDownloadMethod.New:
                    toolStripButtonData.Image = Resources.Diver_NewData_32;
                    break;
                case DataDownloadMethod.Backup:
                    toolStripButtonData.Image = Resources.Diver_BackupData_32;
                    break;
                case DataDownloadMethod.Method3:
                    toolStripButtonData.Image = Resources.Diver_NonCorruptData_32;
                    break;
                default:
                    toolStripButtonData.Image = Resources.Diver_Data_32;
                    break;
            }
        }

        private void AllDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_DataDownloadMethod = DataDownloadMethod.All;
            UncheckOtherToolStripMenuItems(sender);
        }

        private void LastDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_DataDownloadMethod = DataDownloadMethod.New;
            UncheckOtherToolStripMenuItems(sender);
        }

        private void BackupDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_DataDownloadMethod = DataDownloadMethod.Backup;
            UncheckOtherToolStripMenuItems(sender);
        }

        private void NonCorruptDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Method3's caption can change the Data button width, so buttons are resized
            // afterwards.
            m_DataDownloadMethod = DataDownloadMethod.Method3;
            UncheckOtherToolStripMenuItems(sender);
            ResizeToolStripButtons();
        }

        /// <summary>
        /// Uncheck other item member when a member is selected.
        /// </summary>
        /// <param name="sender"></param>
        public void UncheckOtherToolStripMenuItems(object sender)
        {
            //Save selected method to the settings
            Settings.Default.DataDownLoadMethod = m_DataDownloadMethod;
            // Saved at once, so the next FormDiver starts with this method.
            Settings.Default.Save();

            //Change Image based on selected method
            SetDataButtonImage();

            // The sender must be a ToolStripMenuItem; any other sender makes this cast throw.
            ToolStripMenuItem selectedMenuItem = (ToolStripMenuItem)sender;
            selectedMenuItem.Checked = true;
            toolStripButtonData.Text = selectedMenuItem.Text; 

            //uncheck the other items
            foreach (ToolStripMenuItem item in selectedMenuItem.Owner.Items.Cast<object>().Select(item => item as ToolStripMenuItem).Where(e => e != null).Where(e => !e.Equals(selectedMenuItem)))
            {
                item.Checked = false;
            }

            // Same minimum-width rule as ResizeToolStripButtons, applied to the Data button only.
            toolStripButtonData.AutoSize = true;
            if (toolStripButtonData.Size.Width < MIN_WIDTH_BUTTON)
            {
                toolStripButtonData.AutoSize = false;
                toolStripButtonData.Width = MIN_WIDTH_BUTTON;
            }
        }

        /// <summary>
        /// The user starts downloading the Diver diagnostic data, which is then shown in a separate window.
        /// </summary>
        private void ToolStripButtonDiagnosticData_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            EnableToolStripButtons(false);
            try
            {

                // Keep-alive pauses during the download; on an exception it stays paused, since
                // only the success path resumes it.
                DxtKeepAliveOn_Off(false);

                string serialNumber = m_locationLoggerSettings.SerialNumber;

                if (DownloadDiagnosticData(out var diagnosticData, out var calibrationDate))
                {
                    FormDiagnosticData formDiagnosticData =
                        new FormDiagnosticData(diagnosticData, calibrationDate, labelSerialNumberValue.Text, labelType.Text);
                    formDiagnosticData.ShowDialog();
                }

                DxtKeepAliveOn_Off(true);
            }
            catch (CommunicationException commEx)
            {
                ResourceManagerWrapper.ShowCommunicationError(commEx);
            }
            catch (DataBLException dataEx)
            {
                ResourceManagerWrapper.ShowDBError(dataEx.Message, dataEx);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                // The status strip is hidden on every path, including after the diagnostic window
                // closes.
                statusStripDiver.Visible = false;
                EnableToolStripButtons(true);
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns false without Diver traffic when disk space is short or another Diver is
        /// attached. Otherwise it returns the BL's success flag. calibrationDate defaults to today
        /// if nothing sets it.
        /// </summary>
        private bool DownloadDiagnosticData(out byte[] diagnosticData, out DateTime calibrationDate)
        {
            DataController dataController = DataController.GetInstance();
            dataController.Processing += DataController_EventProcessBar;
            m_loggerController.Downloading += LoggerController_EventProcessBar;
            diagnosticData = null;
            calibrationDate = DateTime.Now.Date;

            if (!dataController.HasEnoughSpace())
            {
                MessageBox.Show(AppStrings.appMsgNotEnoughSpace, ResourceManagerWrapper.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                m_loggerController.Downloading -= LoggerController_EventProcessBar;
                dataController.Processing -= DataController_EventProcessBar;
                return false;
            }

            string status = AppStrings.appStatusBarDownloading;
            toolStripStatusLabel.Text = status;


            toolStripProgressBarData.Visible = true;
            toolStripProgressBarData.Value = 0;
            statusStripDiver.Visible = true;
            Application.DoEvents();


            // The serial check runs after the status bar appears, so a different Diver is reported
            // with the download status showing.
            if (!m_loggerController.GetSerialNumber().Equals(labelSerialNumberValue.Text))
            {
                status = AppStrings.appMsgDifferentDiver;
                MessageBox.Show(status, ResourceManagerWrapper.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                m_loggerController.Downloading -= LoggerController_EventProcessBar;
                dataController.Processing -= DataController_EventProcessBar;
                return false;
            }

            //Get diagnostic data
            DiagnosticDataController diagnosticDataController = DiagnosticDataController.GetInstance();
            bool downloadSuccess = diagnosticDataController.GetDiagnosticLifetimeData(out diagnosticData, out calibrationDate);

            m_loggerController.Downloading -= LoggerController_EventProcessBar;
            dataController.Processing -= DataController_EventProcessBar;

            return downloadSuccess;
        }

        /// <summary>
        /// Downloads the factory calibration data from the Diver, creates a calibration certificate and lets the user save it.
        /// </summary>
        private void DownloadAndPrintCalibrationCertificate()
        {
            Cursor.Current = Cursors.WaitCursor;
            EnableToolStripButtons(false);

            //Used for the automatic search for a Minidiver (Usb/Comport)
            MachineInformation.GetInstance().ReadingUnitRemoved = true;

            // The certificate object is disposed in finally whatever happens.
            CalibrationCertificate calibrationCertificate = new CalibrationCertificate().GetInstance();

            try
            {

                DxtKeepAliveOn_Off(false);

                byte[] calibrationData = DownloadCalibrationData(m_loggerController.ConnectedDevice);

                if (calibrationData != null)
                {
                    calibrationCertificate.GetInstance();
                    calibrationCertificate.CalibrationData = calibrationData;
                    calibrationCertificate.LoggerProductId = m_loggerController.TypeID;
                    calibrationCertificate.PrintSignatures = true;
                    // DataFilename is set to the project's export folder name.
                    calibrationCertificate.DataFilename = ProjectController.Instance.GetExportFolderName();

                    // The certificate is created, then saved where the user chooses, and only a
                    // saved PDF is opened through Process.Start.
                    if (calibrationCertificate.CreateCalibrationCertificate())
                    {
                        //Ask where to save
                        if (SaveCertificate(calibrationCertificate))
                        {
                            //Open the pdf
                            System.Diagnostics.Process.Start(calibrationCertificate.PdfFilename);
                        }
                    }
                    else
                    {
                        MessageBox.Show(AppStrings.msgCannotCreateCertificate, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                }

                DxtKeepAliveOn_Off(true);
            }
            catch (CommunicationException commEx)
            {
                ResourceManagerWrapper.ShowCommunicationError(commEx);
            }
            catch (CalibrationDataCorruptException cdcEx)
            {
                ResourceManagerWrapper.ShowCalibrationDataInDiverIsCorruptError(cdcEx);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                calibrationCertificate.Dispose();

                EnableToolStripButtons(true);

                // some Windows XP computers need. this command to restore cursor.
                this.Cursor = Cursors.Default; 
            }
        }

        private bool SaveCertificate(CalibrationCertificate calibrationCertificate)
        {
            bool saved = false;
            // The file name proposed is taken from the certificate's PdfFilename; any save error
            // is shown and leaves the result false.
            SaveFileDialog fileDialog = new SaveFileDialog
            {
                InitialDirectory = ProjectController.Instance.TempProject.ProjectFolder,
                Title = AppStrings.appTitleSaveCertificate,
                CheckFileExists = false,
                CheckPathExists = true,
                DefaultExt = "pdf",
                Filter = AppStrings.appPdfFileFilter,
                FilterIndex = 1,
                RestoreDirectory = true,
                FileName = Path.GetFileName(calibrationCertificate.PdfFilename)
            };
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    //Set chosen filename
                    calibrationCertificate.PdfFilename = fileDialog.FileName;
                    calibrationCertificate.SaveCalibrationCertificate2Pdf();
                    saved = true;
                }
                catch (Exception ex)
                {
                    // display exception message in a MessageBox
                    MessageBox.Show(ex.Message, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK,
                        MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
            return saved;
        }

        /// <summary>
        /// Downloads the factory calibration data from the Diver
        /// </summary>
        /// <param name="typeOfConnectedDevice">Used to define that USB Leakage-Smart Interface Cables can download the calibration data.</param>
        /// <returns></returns>
        private byte[] DownloadCalibrationData(TypeOfConnectedDevice typeOfConnectedDevice)
        {
            Cursor.Current = Cursors.WaitCursor;

            DataController dataController = DataController.GetInstance();
            dataController.Processing += DataController_EventProcessBar;
            m_loggerController.Downloading += LoggerController_EventProcessBar;
            bool bCancel = false;
            string status = AppStrings.appStatusBarDownloading;
            toolStripStatusLabel.Text = status;


            toolStripProgressBarData.Visible = true;
            toolStripProgressBarData.Value = 0;
            statusStripDiver.Visible = true;
            buttonCancel.Visible = true;
            Application.DoEvents();

            int retryDownload = 0;
            int numberOfAttempts = 2;
            bool errorNoData = false;
            byte[] retVal = null;

            // The first call that returns breaks the loop. A thrown exception counts one attempt:
            // a CommunicationException on the second attempt is rethrown after cleanup, and any
            // other exception on the second attempt ends the loop with null.
            while (retryDownload < numberOfAttempts && (errorNoData == false && bCancel == false))
            {
                try
                {
                    // errorNoData and bCancel also end the loop when it is reached again.
                    retVal = m_loggerController.DownloadFactoryCalibrationData(out errorNoData, out bCancel);
                    break;
                }
                catch (CommunicationException)
                {
                    if (retryDownload >= numberOfAttempts - 1)
                    {
                        statusStripDiver.Visible = false;
                        buttonCancel.Visible = false;
                        m_loggerController.Downloading -= LoggerController_EventProcessBar;
                        dataController.Processing -= DataController_EventProcessBar;
                        throw;
                    }
                    //try again the downloading
                    retryDownload++;
                    continue;
                }
                catch
                {
                    retryDownload++;
                    continue;
                }
            }

            statusStripDiver.Visible = false;
            buttonCancel.Visible = false;
            DxtKeepAliveOn_Off(true);

            if (!m_loggerController.CancelReadData)
            {
                status = AppStrings.appStatusBarSaving;
                toolStripStatusLabel.Text = status;
                toolStripProgressBarData.Value = 0;
                statusStripDiver.Visible = true;
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
            }
            
            if (errorNoData) // diver has no data or no partial data
            {
                statusStripDiver.Visible = false;
            }

            // Hidden here on every path, so the errorNoData branch above changes nothing further.
            statusStripDiver.Visible = false;
            buttonCancel.Visible = false;
            m_loggerController.CancelReadData = false;
            m_loggerController.Downloading -= LoggerController_EventProcessBar;
            dataController.Processing -= DataController_EventProcessBar;
            Cursor.Current = Cursors.Default;

            return retVal;
        }

        private void ToolStripButtonCertificate_Click(object sender, EventArgs e)
        {
            DownloadAndPrintCalibrationCertificate();
        }

        private void DataGridViewActualData_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Clears the default selection made by binding, so no row appears highlighted.
            dataGridViewActualData.ClearSelection();
        }

        private void FormDiver_Shown(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
            // Runs after Load's read, so the firmware check result is known when the prompt is
            // shown.
            AskUserToUpdateDiverFirmware();
        }

        /// <summary>
        /// Does nothing unless CheckFirmwareVersion found an update. A Diver holding samples must
        /// first download them all; the update runs only if that download returned true. After any
        /// Yes answer the Diver is re-read.
        /// </summary>
        private void AskUserToUpdateDiverFirmware()
        {
            if (m_firmwareUpdateAvailable)
            {
                if (m_locationLoggerSettings.SamplesTaken > 0)
                {
                    if (MessageBox.Show(AppStrings.msgFirmwareUpdateAvailableDownloadDataAndUpdate,
                            ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo,
                            MessageBoxIcon.Information) ==
                        DialogResult.Yes)
                    {
                        bool downloadResult = false;
                        try
                        {
                            // All is used whatever method is selected, so all stored data is
                            // fetched before the update.
                            downloadResult = DownloadData(DataDownloadMethod.All, m_loggerController.ConnectedDevice, m_loggerController.TypeID, m_locationLoggerSettings.DatFileHeader);
                        }
                        catch (CommunicationException)
                        {
                            MessageBox.Show(AppStrings.msgFirmwareDataDownloadFailedNoFirmwareUpdate,
                                ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                        }

                        if (downloadResult)
                        {
                            UpdateDiverFirmware(m_firmwareCode, m_loggerStatus);
                        }
                        else
                        {
                                // A false download result, including one after a caught
                                // communication error, skips the update.
                                MessageBox.Show(AppStrings.msgFirmwareDataDownloadFailedNoFirmwareUpdate,
                                    ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                        ReadSettings();
                    }
                    return;
                }

                if (MessageBox.Show(AppStrings.msgFirmwareUpdateAvailableUpdate,
                        ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Information) ==
                    DialogResult.Yes)
                {
                    UpdateDiverFirmware(m_firmwareCode, m_loggerStatus);
                    ReadSettings();
                }
            }
        }

        private void ToolStripButtonUpdateFirmware_Click(object sender, EventArgs e)
        {
            // The chosen file must pass the serial, hash and same-version checks before anything
            // is uploaded.
            if (MessageBox.Show(AppStrings.msgFirmwareUpdateConfirmation, ResourceManagerWrapper.MessageBoxTitle,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
            {
                nLogger.Info("Updating firmware of Diver serial number: " + m_loggerController.GetSerialNumber());

                OpenFileDialog fileDialog = new OpenFileDialog
                {
                    Title = AppStrings.appOpenFirmwareFile,
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    DefaultExt = "txt",
                    Filter = m_loggerController.Is24CTDDiver()
                        ? AppStrings.appOpenFirmwareFileFilter.Replace("Diver*.txt", "CTD-Diver*.txt")
                            .Replace("DiverV*.txt", "CTD-DiverV*.txt")
                        : AppStrings.appOpenFirmwareFileFilter,
                    FilterIndex = 1,
                    CheckFileExists = true,
                    CheckPathExists = true,
                    Multiselect = false
                };

                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    var firmware = File.ReadAllText(fileDialog.FileName);
                    var match = Regex.Match(fileDialog.SafeFileName, "V[0-9][0-9][0-9]");

                    if (!m_loggerController.GetSerialNumber().Equals(labelSerialNumberValue.Text))
                    {
                        MessageBox.Show(AppStrings.appMsgDifferentDiver,
                            ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
                            MessageBoxDefaultButton.Button1);
                        return;
                    }

                    if (Firmware.ValidateHashFromFirmware(firmware, m_loggerController.TypeID,
                            fileDialog.SafeFileName) != Firmware.FirmwareHashStatus.Ok)
                    {
                        MessageBox.Show(AppStrings.msgFirmwareFileIsInvalid,
                            ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }


                    // The file's "V" plus three digits is compared with the label with dots
                    // removed: "V1.24" becomes "V124" and matches V124.
                    if (match.Value == Regex.Replace(labelFirmwareVersionValue.Text, "[.]", ""))
                    {
                        MessageBox.Show(AppStrings.msgFirmwareSameVersion,
                            ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    string newFirmware = File.ReadAllText(fileDialog.FileName);
                    UpdateDiverFirmware(newFirmware, m_loggerStatus);
                }
            }
        }

        /// <summary>
        /// An empty result from UpdateFirmwareController means failure. If the logger was not
        /// stopped before the update, the user is asked whether to start it again. The answer
        /// reaches the finally block, which restores the form and opens FormStartLogger on Yes.
        /// </summary>
        private void UpdateDiverFirmware(string firmware, LoggerStatus loggerStatus)
        {
            var startWithLoggerAfterFirmwareUpdate = DialogResult.No;
            try
            {
                SetDiverFormStartUploadingFirmware();
                Cursor.Current = Cursors.WaitCursor;

                string msg = UpdateFirmwareController.UpdateDiverFirmware(firmware);
                statusStripDiver.Visible = false;
                if (msg != string.Empty)
                {
                    if (loggerStatus == LoggerStatus.DiverStopped)
                    {
                        MessageBox.Show(string.Format(AppStrings.msgFirmwareUpdated, msg),
                            ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        startWithLoggerAfterFirmwareUpdate = MessageBox.Show(
                            string.Format(
                                AppStrings.msgFirmwareUpdated + "\r\n\r\n" +
                                AppStrings.msgStartDiverAfterFirmwareUpdate, msg),
                            ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }
                }
                else
                {
                    nLogger.Info("An error occured during the firmware update. The firmware was not updated.");
                    MessageBox.Show(AppStrings.msgFirmwareUploadError, ResourceManagerWrapper.MessageBoxTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                nLogger.Error(ex, "An exception occured during the firmware update.");
                MessageBox.Show(AppStrings.msgFirmwareUploadError, ResourceManagerWrapper.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                SetDiverFormEndUploadingFirmware(startWithLoggerAfterFirmwareUpdate == DialogResult.Yes);
            }
        }

        /// <summary>
        /// Subscribes the progress handler and locks the toolbar; SetDiverFormEndUploadingFirmware
        /// undoes both.
        /// </summary>
        private void SetDiverFormStartUploadingFirmware()
        {
            m_loggerController.Downloading += LoggerController_EventProcessBar;
            EnableToolStripButtons(false);

            toolStripStatusLabel.Text = AppStrings.msgFirmwareUploading;
            toolStripProgressBarData.Visible = true;
            toolStripProgressBarData.Value = 0;
            statusStripDiver.Visible = true;
            buttonCancel.Visible = true;
            Application.DoEvents();
        }

        /// <summary>
        /// Also clears CancelReadData, which a Cancel click during the upload may have set.
        /// </summary>
        private void SetDiverFormEndUploadingFirmware(bool restartDiver)
        {
            EnableToolStripButtons(true);
            statusStripDiver.Visible = false;
            buttonCancel.Visible = false;
            m_loggerController.CancelReadData = false;
            m_loggerController.Downloading -= LoggerController_EventProcessBar;
            Application.DoEvents();
            Cursor.Current = Cursors.Default;

            if (restartDiver)
            {
                FormStartLogger formStartLogger = new FormStartLogger();
                formStartLogger.ShowDialog();
            }
        }

        private void PanelButtons_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Ctrl plus double-click on the button panel shows the stored UID and UTC values with
            // the program checkbox hidden. Like ReadLoggerSettings, it needs an InstrumentNumber
            // of at least 20 characters.
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                textBoxUid.Text = m_locationLoggerSettings.InstrumentNumber.Substring(0, 10).Trim();
                textBoxUtc.Text = m_locationLoggerSettings.InstrumentNumber.Substring(10, 10).Trim();
                panelUidUtc.Visible = true;
                checkBoxProgramUid.Visible = false;
            }
        }

        private void DataGridViewActualData_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            //Set tooltip for the first column if its not null
            if (e.ColumnIndex == dataGridViewActualData.Columns["dgvDateTime"].Index)
            {
                // Each date/time cell with a value gets characters 10–19 of the instrument number
                // as its tooltip, the same part shown in textBoxUtc.
                if (e.Value != null)
                {
                    dataGridViewActualData.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = m_locationLoggerSettings.InstrumentNumber.Substring(10, 10).Trim();
                }
            }
        }

       

        private void CheckBoxProgramUid_CheckedChanged(object sender, EventArgs e)
        {
            // The UID box is editable only while programming the UID is chosen.
            textBoxUid.Enabled = checkBoxProgramUid.Checked;
        }

        private void TextBoxUid_TextChanged(object sender, EventArgs e)
        {
            // Only text differing from the stored UID counts as an edit, so loading the stored
            // value does not block Start.
            if (textBoxUid.Text != m_locationLoggerSettings.InstrumentNumber.Substring(0,10).Trim())
            {
                DisableStartButtton();
            }
        }
    }
}
