/*
 * Shows the stored logger setup for one location in a WinForms user control, mostly read-only,
 * with labels, combos, progress bars and optional panels. The host calls Initialize once, which
 * binds the sample-method list and builds the conductivity type table. It then calls
 * PopulateDataWithLoggerSettings for each location. That method fetches the location's
 * LocationLoggerSettings, resets every field through CleanControl and then runs a chain of Set
 * helpers, each filling one area and showing its panel when the logger type or sample method calls
 * for it. The helpers share the two private members and the visibility state of the panels, which
 * CleanControl resets and ShowExtendedSampleMethodParameters recomputes.
 */
using System;
using System.Data;
using System.Threading;
using DiverOffice.BL;
using WinFormControls;
using System.Drawing;
using System.Windows.Forms;

namespace DiverOffice.Gui.Controls
{
    /// <summary>
    /// UsercontrolLoggerSettings used for viewing the selected logger settings (current logger setup on selected location)
    /// </summary>
    public class UserControlLoggerSettings : UserControl
    {
        #region Private Const;

        // Column name for conductivity command string
        private const string DATACOLUMNCOMMANDSTRING = "command_string";

        // Column name for conductivity id type column
        private const string DATACOLUMNTYPEID = "type_id";

        #endregion Private Const;

        #region Private Members

        // Member for conductivity type table
        private DataTable m_conductivityTypes;

        // Initialized when Initialize is called.
        private SamplingMethodController m_samplingMethodController;

        #endregion Private Members

        #region Windows Form Designer generated constructors, destructor and code

        private System.ComponentModel.IContainer components;
        private Label labelStartsAt;
        private Label labelStopsTime;
        private Label labelStartedTime;
        private Label labelStopsAt;
        /// <summary>
        /// Holds the event-based threshold percentage. Only ShowExtendedSampleMethodParameters
        /// makes it visible, and only when the selected method is event-based.
        /// </summary>
        private Panel panelThreshold;
        private Label labelThreshold;
        private TextBox textBoxThresholdValue;
        private Label labelPercentSign;
        /// <summary>
        /// Holds the averaging fast interval, made visible only when the selected method is an
        /// averaging one.
        /// </summary>
        private Panel panelFastInterval;
        private ComboBox comboBoxFastSampleRateUnit;
        /// <summary>
        /// Bound to the part of an averaging method name after its first character, as parsed in
        /// SetSampleMethod.
        /// </summary>
        private NumericTextBox textBoxFastSampleRateValue;
        private Label labelFastInterval;
        private ComboBox comboBoxConductivitytype;
        private Label labelConductivityRangeUnit;
        private Label labelConductivityRangeValue;
        private Label labelConductivityRange;
        private Label labelFirmwareVersionValue;
        private Label labelFirmwareVersion;
        private Label labelPressureRangeUnit;
        private Label labelAltitudeUnit;
        private Label labelSerialNumberValue;
        private Label labelPressureRangeValue;
        private TextBox textBoxAltitudeValue;
        private Label labelAltitude;
        private Label labelPressureRange;
        private ComboBox comboBoxSampleRateUnit;
        private ComboBox comboBoxSampleMethod;
        private NumericTextBox textBoxSampleRateValue;
        private Label labelSampleRate;
        private Label labelSampleMethod;
        private Label labelType;
        private Label labelSerialNumber;
        private Label labelLoggerSettings;
        private Label labelConductivityValue;
        private Label labelRecordInterval;
        /// <summary>
        /// Battery is shown against a fixed maximum of 100, while the samples bar below gets the
        /// logger's capacity as its maximum.
        /// </summary>
        private TextProgressBar textProgressBarBatteryLeft;
        private TextProgressBar textProgressBarSamplesTaken;
        private Label labelBatteryLeft;
        private Label labelMemoryLeft;
        private GroupBox groupBoxProperties;
        private GroupBox groupBox2;
        /// <summary>
        /// dateLastUpdate and timeLastUpdate are always given the same DateTime; the date picker
        /// shows the date part and timeLastUpdate, formatted as Time, shows the time part.
        /// </summary>
        private DateTimePicker dateLastUpdate;
        private DateTimePicker timeLastUpdate;
        /// <summary>
        /// Colour, text and visibility are set only by SetLoggerStatusLabel and CleanControl.
        /// </summary>
        private Label labelStatus;
        /// <summary>
        /// panelAltitude, panelConductivity and panelStartStopTime start hidden after CleanControl
        /// and are shown by SetAltitude, SetConductivity and SetStartAndStopTime;
        /// panelBatteryMemory is not toggled in this class.
        /// </summary>
        private Panel panelAltitude;
        private Panel panelConductivity;
        private Panel panelBatteryMemory;
        private Panel panelStartStopTime;
        private GroupBox groupBoxLastUpdate;
        /// <summary>
        /// Paired with timeLastDataDownload in the same way as the last-update pickers.
        /// </summary>
        private DateTimePicker dateLastDataDownload;
        private DateTimePicker timeLastDataDownload;
        private Label labelLastDataDownload;
        private Label labelLastUpdate;

        // Constructor
        public UserControlLoggerSettings()
        {
            // Builds and lays out the controls only; no data is bound here, so the combos stay
            // empty until Initialize runs.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer values, such as the 24000 maximum on the samples bar and the 2000-01-01
        /// picker dates, are overwritten by CleanControl and PopulateDataWithLoggerSettings. The
        /// sample-rate boxes accept decimals from 1 to 99.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlLoggerSettings));
            this.labelStartsAt = new Label();
            this.labelStopsTime = new Label();
            this.labelStartedTime = new Label();
            this.labelStopsAt = new Label();
            this.panelThreshold = new Panel();
            this.labelThreshold = new Label();
            this.textBoxThresholdValue = new TextBox();
            this.labelPercentSign = new Label();
            this.panelFastInterval = new Panel();
            this.comboBoxFastSampleRateUnit = new ComboBox();
            this.textBoxFastSampleRateValue = new NumericTextBox();
            this.labelFastInterval = new Label();
            this.comboBoxConductivitytype = new ComboBox();
            this.labelConductivityRangeUnit = new Label();
            this.labelConductivityRangeValue = new Label();
            this.labelConductivityRange = new Label();
            this.labelFirmwareVersionValue = new Label();
            this.labelFirmwareVersion = new Label();
            this.labelPressureRangeUnit = new Label();
            this.labelAltitudeUnit = new Label();
            this.labelSerialNumberValue = new Label();
            this.labelPressureRangeValue = new Label();
            this.textBoxAltitudeValue = new TextBox();
            this.labelAltitude = new Label();
            this.labelPressureRange = new Label();
            this.comboBoxSampleRateUnit = new ComboBox();
            this.comboBoxSampleMethod = new ComboBox();
            this.labelSampleRate = new Label();
            this.labelSampleMethod = new Label();
            this.labelType = new Label();
            this.labelSerialNumber = new Label();
            this.labelLoggerSettings = new Label();
            this.labelConductivityValue = new Label();
            this.labelRecordInterval = new Label();
            this.labelBatteryLeft = new Label();
            this.labelMemoryLeft = new Label();
            this.groupBoxProperties = new GroupBox();
            this.panelStartStopTime = new Panel();
            this.panelBatteryMemory = new Panel();
            this.textProgressBarBatteryLeft = new TextProgressBar();
            this.textProgressBarSamplesTaken = new TextProgressBar();
            this.labelStatus = new Label();
            this.groupBox2 = new GroupBox();
            this.panelAltitude = new Panel();
            this.panelConductivity = new Panel();
            this.textBoxSampleRateValue = new NumericTextBox();
            this.dateLastUpdate = new DateTimePicker();
            this.timeLastUpdate = new DateTimePicker();
            this.groupBoxLastUpdate = new GroupBox();
            this.labelLastDataDownload = new Label();
            this.labelLastUpdate = new Label();
            this.dateLastDataDownload = new DateTimePicker();
            this.timeLastDataDownload = new DateTimePicker();
            this.panelThreshold.SuspendLayout();
            this.panelFastInterval.SuspendLayout();
            this.groupBoxProperties.SuspendLayout();
            this.panelStartStopTime.SuspendLayout();
            this.panelBatteryMemory.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panelAltitude.SuspendLayout();
            this.panelConductivity.SuspendLayout();
            this.groupBoxLastUpdate.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelStartsAt
            // 
            resources.ApplyResources(this.labelStartsAt, "labelStartsAt");
            this.labelStartsAt.Name = "labelStartsAt";
            // 
            // labelStopsTime
            // 
            resources.ApplyResources(this.labelStopsTime, "labelStopsTime");
            this.labelStopsTime.Name = "labelStopsTime";
            // 
            // labelStartedTime
            // 
            resources.ApplyResources(this.labelStartedTime, "labelStartedTime");
            this.labelStartedTime.Name = "labelStartedTime";
            // 
            // labelStopsAt
            // 
            resources.ApplyResources(this.labelStopsAt, "labelStopsAt");
            this.labelStopsAt.Name = "labelStopsAt";
            // 
            // panelThreshold
            // 
            resources.ApplyResources(this.panelThreshold, "panelThreshold");
            this.panelThreshold.Controls.Add(this.labelThreshold);
            this.panelThreshold.Controls.Add(this.textBoxThresholdValue);
            this.panelThreshold.Controls.Add(this.labelPercentSign);
            this.panelThreshold.Name = "panelThreshold";
            // 
            // labelThreshold
            // 
            resources.ApplyResources(this.labelThreshold, "labelThreshold");
            this.labelThreshold.Name = "labelThreshold";
            // 
            // textBoxThresholdValue
            // 
            resources.ApplyResources(this.textBoxThresholdValue, "textBoxThresholdValue");
            this.textBoxThresholdValue.Name = "textBoxThresholdValue";
            // 
            // labelPercentSign
            // 
            resources.ApplyResources(this.labelPercentSign, "labelPercentSign");
            this.labelPercentSign.Name = "labelPercentSign";
            // 
            // panelFastInterval
            // 
            resources.ApplyResources(this.panelFastInterval, "panelFastInterval");
            this.panelFastInterval.Controls.Add(this.comboBoxFastSampleRateUnit);
            this.panelFastInterval.Controls.Add(this.textBoxFastSampleRateValue);
            this.panelFastInterval.Controls.Add(this.labelFastInterval);
            this.panelFastInterval.Name = "panelFastInterval";
            // 
            // comboBoxFastSampleRateUnit
            // 
            resources.ApplyResources(this.comboBoxFastSampleRateUnit, "comboBoxFastSampleRateUnit");
            this.comboBoxFastSampleRateUnit.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxFastSampleRateUnit.Items.AddRange(new object[] {
            resources.GetString("comboBoxFastSampleRateUnit.Items"),
            resources.GetString("comboBoxFastSampleRateUnit.Items1"),
            resources.GetString("comboBoxFastSampleRateUnit.Items2")});
            this.comboBoxFastSampleRateUnit.Name = "comboBoxFastSampleRateUnit";
            // 
            // textBoxFastSampleRateValue
            // 
            resources.ApplyResources(this.textBoxFastSampleRateValue, "textBoxFastSampleRateValue");
            this.textBoxFastSampleRateValue.AllowDecimal = true;
            this.textBoxFastSampleRateValue.AllowNegative = false;
            this.textBoxFastSampleRateValue.AutoValidate = AutoValidate.EnablePreventFocusChange;
            this.textBoxFastSampleRateValue.CheckPrecision = false;
            this.textBoxFastSampleRateValue.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.textBoxFastSampleRateValue.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.textBoxFastSampleRateValue.Name = "textBoxFastSampleRateValue";
            this.textBoxFastSampleRateValue.NumericPrecision = 3;
            this.textBoxFastSampleRateValue.NumericScaleOnFocus = 0;
            this.textBoxFastSampleRateValue.NumericScaleOnLostFocus = 2;
            this.textBoxFastSampleRateValue.NumericValue = null;
            // 
            // labelFastInterval
            // 
            resources.ApplyResources(this.labelFastInterval, "labelFastInterval");
            this.labelFastInterval.Name = "labelFastInterval";
            // 
            // comboBoxConductivitytype
            // 
            resources.ApplyResources(this.comboBoxConductivitytype, "comboBoxConductivitytype");
            this.comboBoxConductivitytype.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxConductivitytype.Name = "comboBoxConductivitytype";
            // 
            // labelConductivityRangeUnit
            // 
            resources.ApplyResources(this.labelConductivityRangeUnit, "labelConductivityRangeUnit");
            this.labelConductivityRangeUnit.Name = "labelConductivityRangeUnit";
            // 
            // labelConductivityRangeValue
            // 
            resources.ApplyResources(this.labelConductivityRangeValue, "labelConductivityRangeValue");
            this.labelConductivityRangeValue.Name = "labelConductivityRangeValue";
            // 
            // labelConductivityRange
            // 
            resources.ApplyResources(this.labelConductivityRange, "labelConductivityRange");
            this.labelConductivityRange.Name = "labelConductivityRange";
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
            // labelPressureRangeUnit
            // 
            resources.ApplyResources(this.labelPressureRangeUnit, "labelPressureRangeUnit");
            this.labelPressureRangeUnit.Name = "labelPressureRangeUnit";
            // 
            // labelAltitudeUnit
            // 
            resources.ApplyResources(this.labelAltitudeUnit, "labelAltitudeUnit");
            this.labelAltitudeUnit.Name = "labelAltitudeUnit";
            // 
            // labelSerialNumberValue
            // 
            resources.ApplyResources(this.labelSerialNumberValue, "labelSerialNumberValue");
            this.labelSerialNumberValue.Name = "labelSerialNumberValue";
            // 
            // labelPressureRangeValue
            // 
            resources.ApplyResources(this.labelPressureRangeValue, "labelPressureRangeValue");
            this.labelPressureRangeValue.Name = "labelPressureRangeValue";
            // 
            // textBoxAltitudeValue
            // 
            resources.ApplyResources(this.textBoxAltitudeValue, "textBoxAltitudeValue");
            this.textBoxAltitudeValue.Name = "textBoxAltitudeValue";
            // 
            // labelAltitude
            // 
            resources.ApplyResources(this.labelAltitude, "labelAltitude");
            this.labelAltitude.Name = "labelAltitude";
            // 
            // labelPressureRange
            // 
            resources.ApplyResources(this.labelPressureRange, "labelPressureRange");
            this.labelPressureRange.Name = "labelPressureRange";
            // 
            // comboBoxSampleRateUnit
            // 
            resources.ApplyResources(this.comboBoxSampleRateUnit, "comboBoxSampleRateUnit");
            this.comboBoxSampleRateUnit.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxSampleRateUnit.Items.AddRange(new object[] {
            resources.GetString("comboBoxSampleRateUnit.Items"),
            resources.GetString("comboBoxSampleRateUnit.Items1"),
            resources.GetString("comboBoxSampleRateUnit.Items2"),
            resources.GetString("comboBoxSampleRateUnit.Items3")});
            this.comboBoxSampleRateUnit.Name = "comboBoxSampleRateUnit";
            // 
            // comboBoxSampleMethod
            // 
            resources.ApplyResources(this.comboBoxSampleMethod, "comboBoxSampleMethod");
            this.comboBoxSampleMethod.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxSampleMethod.Name = "comboBoxSampleMethod";
            // 
            // labelSampleRate
            // 
            resources.ApplyResources(this.labelSampleRate, "labelSampleRate");
            this.labelSampleRate.Name = "labelSampleRate";
            // 
            // labelSampleMethod
            // 
            resources.ApplyResources(this.labelSampleMethod, "labelSampleMethod");
            this.labelSampleMethod.Name = "labelSampleMethod";
            // 
            // labelType
            // 
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.Name = "labelType";
            // 
            // labelSerialNumber
            // 
            resources.ApplyResources(this.labelSerialNumber, "labelSerialNumber");
            this.labelSerialNumber.Name = "labelSerialNumber";
            // 
            // labelLoggerSettings
            // 
            resources.ApplyResources(this.labelLoggerSettings, "labelLoggerSettings");
            this.labelLoggerSettings.Name = "labelLoggerSettings";
            // 
            // labelConductivityValue
            // 
            resources.ApplyResources(this.labelConductivityValue, "labelConductivityValue");
            this.labelConductivityValue.Name = "labelConductivityValue";
            // 
            // labelRecordInterval
            // 
            resources.ApplyResources(this.labelRecordInterval, "labelRecordInterval");
            this.labelRecordInterval.Name = "labelRecordInterval";
            // 
            // labelBatteryLeft
            // 
            resources.ApplyResources(this.labelBatteryLeft, "labelBatteryLeft");
            this.labelBatteryLeft.Name = "labelBatteryLeft";
            // 
            // labelMemoryLeft
            // 
            resources.ApplyResources(this.labelMemoryLeft, "labelMemoryLeft");
            this.labelMemoryLeft.Name = "labelMemoryLeft";
            // 
            // groupBoxProperties
            // 
            resources.ApplyResources(this.groupBoxProperties, "groupBoxProperties");
            this.groupBoxProperties.Controls.Add(this.panelStartStopTime);
            this.groupBoxProperties.Controls.Add(this.panelBatteryMemory);
            this.groupBoxProperties.Controls.Add(this.labelStatus);
            this.groupBoxProperties.Controls.Add(this.labelFirmwareVersionValue);
            this.groupBoxProperties.Controls.Add(this.labelFirmwareVersion);
            this.groupBoxProperties.Controls.Add(this.labelPressureRangeUnit);
            this.groupBoxProperties.Controls.Add(this.labelSerialNumberValue);
            this.groupBoxProperties.Controls.Add(this.labelPressureRangeValue);
            this.groupBoxProperties.Controls.Add(this.labelPressureRange);
            this.groupBoxProperties.Controls.Add(this.labelType);
            this.groupBoxProperties.Controls.Add(this.labelSerialNumber);
            this.groupBoxProperties.Name = "groupBoxProperties";
            this.groupBoxProperties.TabStop = false;
            // 
            // panelStartStopTime
            // 
            resources.ApplyResources(this.panelStartStopTime, "panelStartStopTime");
            this.panelStartStopTime.Controls.Add(this.labelStartsAt);
            this.panelStartStopTime.Controls.Add(this.labelStopsTime);
            this.panelStartStopTime.Controls.Add(this.labelStartedTime);
            this.panelStartStopTime.Controls.Add(this.labelStopsAt);
            this.panelStartStopTime.Name = "panelStartStopTime";
            // 
            // panelBatteryMemory
            // 
            resources.ApplyResources(this.panelBatteryMemory, "panelBatteryMemory");
            this.panelBatteryMemory.Controls.Add(this.textProgressBarBatteryLeft);
            this.panelBatteryMemory.Controls.Add(this.textProgressBarSamplesTaken);
            this.panelBatteryMemory.Controls.Add(this.labelBatteryLeft);
            this.panelBatteryMemory.Controls.Add(this.labelMemoryLeft);
            this.panelBatteryMemory.Name = "panelBatteryMemory";
            // 
            // textProgressBarBatteryLeft
            // 
            resources.ApplyResources(this.textProgressBarBatteryLeft, "textProgressBarBatteryLeft");
            this.textProgressBarBatteryLeft.BackColor = System.Drawing.Color.LightGray;
            this.textProgressBarBatteryLeft.ForeColor = System.Drawing.Color.Lime;
            this.textProgressBarBatteryLeft.Name = "textProgressBarBatteryLeft";
            this.textProgressBarBatteryLeft.Style = ProgressBarStyle.Continuous;
            // 
            // textProgressBarSamplesTaken
            // 
            resources.ApplyResources(this.textProgressBarSamplesTaken, "textProgressBarSamplesTaken");
            this.textProgressBarSamplesTaken.BackColor = System.Drawing.Color.LightGray;
            this.textProgressBarSamplesTaken.ForeColor = System.Drawing.Color.Red;
            this.textProgressBarSamplesTaken.Maximum = 24000;
            this.textProgressBarSamplesTaken.Name = "textProgressBarSamplesTaken";
            this.textProgressBarSamplesTaken.Style = ProgressBarStyle.Continuous;
            // 
            // labelStatus
            // 
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.Name = "labelStatus";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.panelAltitude);
            this.groupBox2.Controls.Add(this.panelConductivity);
            this.groupBox2.Controls.Add(this.labelRecordInterval);
            this.groupBox2.Controls.Add(this.panelThreshold);
            this.groupBox2.Controls.Add(this.comboBoxSampleRateUnit);
            this.groupBox2.Controls.Add(this.comboBoxSampleMethod);
            this.groupBox2.Controls.Add(this.textBoxSampleRateValue);
            this.groupBox2.Controls.Add(this.labelSampleRate);
            this.groupBox2.Controls.Add(this.labelSampleMethod);
            this.groupBox2.Controls.Add(this.panelFastInterval);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // panelAltitude
            // 
            resources.ApplyResources(this.panelAltitude, "panelAltitude");
            this.panelAltitude.Controls.Add(this.labelAltitudeUnit);
            this.panelAltitude.Controls.Add(this.textBoxAltitudeValue);
            this.panelAltitude.Controls.Add(this.labelAltitude);
            this.panelAltitude.Name = "panelAltitude";
            // 
            // panelConductivity
            // 
            resources.ApplyResources(this.panelConductivity, "panelConductivity");
            this.panelConductivity.Controls.Add(this.labelConductivityValue);
            this.panelConductivity.Controls.Add(this.comboBoxConductivitytype);
            this.panelConductivity.Controls.Add(this.labelConductivityRangeUnit);
            this.panelConductivity.Controls.Add(this.labelConductivityRangeValue);
            this.panelConductivity.Controls.Add(this.labelConductivityRange);
            this.panelConductivity.Name = "panelConductivity";
            // 
            // textBoxSampleRateValue
            // 
            resources.ApplyResources(this.textBoxSampleRateValue, "textBoxSampleRateValue");
            this.textBoxSampleRateValue.AllowDecimal = true;
            this.textBoxSampleRateValue.AllowNegative = false;
            this.textBoxSampleRateValue.AutoValidate = AutoValidate.EnablePreventFocusChange;
            this.textBoxSampleRateValue.CheckPrecision = false;
            this.textBoxSampleRateValue.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.textBoxSampleRateValue.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.textBoxSampleRateValue.Name = "textBoxSampleRateValue";
            this.textBoxSampleRateValue.NumericPrecision = 3;
            this.textBoxSampleRateValue.NumericScaleOnFocus = 0;
            this.textBoxSampleRateValue.NumericScaleOnLostFocus = 2;
            this.textBoxSampleRateValue.NumericValue = null;
            // 
            // dateLastUpdate
            // 
            resources.ApplyResources(this.dateLastUpdate, "dateLastUpdate");
            this.dateLastUpdate.Name = "dateLastUpdate";
            this.dateLastUpdate.Value = new DateTime(2000, 1, 1, 0, 0, 0, 0);
            // 
            // timeLastUpdate
            // 
            resources.ApplyResources(this.timeLastUpdate, "timeLastUpdate");
            this.timeLastUpdate.Format = DateTimePickerFormat.Time;
            this.timeLastUpdate.Name = "timeLastUpdate";
            this.timeLastUpdate.Value = new DateTime(2000, 1, 1, 0, 0, 0, 0);
            // 
            // groupBoxLastUpdate
            // 
            resources.ApplyResources(this.groupBoxLastUpdate, "groupBoxLastUpdate");
            this.groupBoxLastUpdate.Controls.Add(this.labelLastDataDownload);
            this.groupBoxLastUpdate.Controls.Add(this.labelLastUpdate);
            this.groupBoxLastUpdate.Controls.Add(this.dateLastDataDownload);
            this.groupBoxLastUpdate.Controls.Add(this.dateLastUpdate);
            this.groupBoxLastUpdate.Controls.Add(this.timeLastDataDownload);
            this.groupBoxLastUpdate.Controls.Add(this.timeLastUpdate);
            this.groupBoxLastUpdate.Name = "groupBoxLastUpdate";
            this.groupBoxLastUpdate.TabStop = false;
            // 
            // labelLastDataDownload
            // 
            resources.ApplyResources(this.labelLastDataDownload, "labelLastDataDownload");
            this.labelLastDataDownload.Name = "labelLastDataDownload";
            // 
            // labelLastUpdate
            // 
            resources.ApplyResources(this.labelLastUpdate, "labelLastUpdate");
            this.labelLastUpdate.Name = "labelLastUpdate";
            // 
            // dateLastDataDownload
            // 
            resources.ApplyResources(this.dateLastDataDownload, "dateLastDataDownload");
            this.dateLastDataDownload.Name = "dateLastDataDownload";
            this.dateLastDataDownload.Value = new DateTime(2000, 1, 1, 0, 0, 0, 0);
            // 
            // timeLastDataDownload
            // 
            resources.ApplyResources(this.timeLastDataDownload, "timeLastDataDownload");
            this.timeLastDataDownload.Format = DateTimePickerFormat.Time;
            this.timeLastDataDownload.Name = "timeLastDataDownload";
            this.timeLastDataDownload.Value = new DateTime(2000, 1, 1, 0, 0, 0, 0);
            // 
            // UserControlLoggerSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxLastUpdate);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBoxProperties);
            this.Controls.Add(this.labelLoggerSettings);
            this.Name = "UserControlLoggerSettings";
            this.panelThreshold.ResumeLayout(false);
            this.panelThreshold.PerformLayout();
            this.panelFastInterval.ResumeLayout(false);
            this.groupBoxProperties.ResumeLayout(false);
            this.panelStartStopTime.ResumeLayout(false);
            this.panelBatteryMemory.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.panelAltitude.ResumeLayout(false);
            this.panelAltitude.PerformLayout();
            this.panelConductivity.ResumeLayout(false);
            this.groupBoxLastUpdate.ResumeLayout(false);
            this.groupBoxLastUpdate.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated constructors, destructor and code

        #region Public Methods

        /// <summary>
        /// Initialize called from host, to prevent loading twice on tabbed view.
        /// </summary>
        public void Initialize()
        {
            // This must run before PopulateDataWithLoggerSettings, because SetSampleMethod and
            // ShowExtendedSampleMethodParameters use this controller.
            m_samplingMethodController = SamplingMethodController.GetInstance();
            // The method list is bound as the combo's data source, and the display and value
            // columns are named right after this, so the list is expected to carry gui_name and
            // short_name columns.
            comboBoxSampleMethod.DataSource = m_samplingMethodController.LoadMethodList(MethodListCategory.BothUsers);
            comboBoxSampleMethod.DisplayMember = "gui_name";
            // SelectedValue is the short_name string, which is why SetSampleMethod assigns short
            // names.
            comboBoxSampleMethod.ValueMember = "short_name";
            // The conductivity combo gets its own locally built table rather than a list from the
            // business layer.
            InitialComboBoxConductivityType();
        }

        /// <summary>
        /// Requires Initialize to have run. Fetches the settings, clears the control, sets the two
        /// date pairs, and fills the rest only when a real settings record exists. Each call fully
        /// replaces what the previous location showed.
        /// </summary>
        public void PopulateDataWithLoggerSettings(int locationId)
        {
            try
            {
                // The fetch happens before CleanControl, so if it throws, the catch reports the
                // error and the previous location's values stay on screen.
                LocationLoggerSettings loggerSettings = LocationController.GetInstance().GetLocationLoggerSettings(locationId);
                // Everything is cleared first so that values from the previously shown location do
                // not remain. This matters when the new location has no settings.
                CleanControl();
                // Dates on or before 1900-01-02 are treated as never set and shown as 1900-01-01.
                // The same value feeds the date picker and the time picker, and each shows its own
                // part.
                dateLastUpdate.Value = timeLastUpdate.Value = (loggerSettings.DateTimeLastUpdate > new DateTime(1900, 1, 2))
                    ? loggerSettings.DateTimeLastUpdate
                    : new DateTime(1900, 1, 1);
                // Same rule as for the last update: a download time of exactly 1900-01-02 00:00 is
                // not greater, so 1900-01-01 is shown, while 1900-01-02 00:00:01 is shown as is.
                dateLastDataDownload.Value = timeLastDataDownload.Value = (loggerSettings.DateTimeLastDataDownload > new DateTime(1900, 1, 2))
                    ? loggerSettings.DateTimeLastDataDownload
                    : new DateTime(1900, 1, 1);

                // Only a settings record with a positive ID fills the panel. Otherwise the control
                // stays in the cleared "-" state.
                if (loggerSettings != null && loggerSettings.LoggerSettingsID > 0)
                {
                    // Shows the logger name followed by its product ID in brackets.
                    SetLoggerTypeAndPartNo(loggerSettings);
                    // Colours and shows the status label for the three known running states, and
                    // hides it otherwise.
                    SetLoggerStatusLabel(loggerSettings.Status);
                    // Runs regardless of status and reads Capacity, SamplesTaken, SampleMethod and
                    // Status directly from the settings, not from the controls.
                    SetStartAndStopTime(loggerSettings);
                    // Serial number and firmware are copied verbatim, replacing the "-"
                    // placeholders.
                    labelSerialNumberValue.Text = loggerSettings.SerialNumber;
                    labelFirmwareVersionValue.Text = loggerSettings.FirmwareVersion;
                    // Converts the pressure range into the user's chosen pressure unit before
                    // display.
                    SetPressureRange(loggerSettings);
                    // Fills the samples and battery bars unless the status is Unknown.
                    SetBatteryAndMemory(loggerSettings);
                    // Selects the sample rate, unit and method combos, and shows the fast-interval
                    // or threshold panel.
                    SetSampleMethod(loggerSettings);
                    // Only affects CTD Divers.
                    SetConductivity(loggerSettings);
                    // Shows or hides the altitude panel by logger type.
                    SetAltitude(loggerSettings);
                    // This reads the sample method combo, so it must run after SetSampleMethod has
                    // selected a value.
                    SetEventBasedParameters();
                }
            }
            catch (Exception ex)
            {
                // Any failure is reported to the user, and fields filled before the failure stay
                // as they are.
                ResourceManagerWrapper.ShowBLCustomError(ex.Message, ex);
            }
        }

        #endregion Public Methods

        #region Private Methods

        #region Sub PopulateDataWithLoggerSetting Helper Routines

        /// <summary>
        /// Puts every field into its neutral state: "-" for read-only labels, empty text boxes, no
        /// combo selection, hidden optional panels and unknown progress bars. The
        /// last-data-download pickers are not touched here because the caller sets them right
        /// after.
        /// </summary>
        private void CleanControl()
        {
            dateLastUpdate.Value = new DateTime(1900, 1, 1);
            timeLastUpdate.Value = new DateTime(1900, 1, 1);
            labelType.Text = "-";
            labelStartedTime.Text = "-";
            labelStopsTime.Text = "-";
            labelSerialNumberValue.Text = "-";
            labelFirmwareVersionValue.Text = "-";
            labelPressureRangeValue.Text = "-";
            labelPressureRangeUnit.Text = "-";
            labelConductivityValue.Text = "-";
            labelConductivityRangeUnit.Text = "-";
            textBoxThresholdValue.Text = "";
            // An index of -1 clears any selection left from the previous location.
            comboBoxConductivitytype.SelectedIndex = -1;
            comboBoxSampleRateUnit.SelectedIndex = -1;
            comboBoxFastSampleRateUnit.SelectedIndex = -1;
            comboBoxSampleMethod.SelectedIndex = -1;
            comboBoxSampleMethod.SelectedText = "";
            textBoxSampleRateValue.NumericValue = null;
            textBoxFastSampleRateValue.NumericValue = null;
            textBoxAltitudeValue.Text = "";
            // All optional panels are hidden here, and each Set method shows again only the ones
            // that apply to the logger.
            panelThreshold.Visible = false;
            panelFastInterval.Visible = false;
            panelConductivity.Visible = false;
            panelAltitude.Visible = false;
            panelStartStopTime.Visible = false;
            labelStatus.Visible = false;
            // Both bars return to 0 of 100 with the unknown text, which is the text
            // UpdateProgressBar keeps when a value overflows.
            ResetProgressBar(textProgressBarBatteryLeft);
            ResetProgressBar(textProgressBarSamplesTaken);
        }

        // Initial the conductivity Combobox for displaying the available conductivity types.
        private void InitialComboBoxConductivityType()
        {
            // The table holds one row each for seawater and freshwater. The int type_id is the
            // value and the command string is the display text.
            m_conductivityTypes = new DataTable();
            // type_id is typed Int32, so SelectedValue assignments must pass an int, as
            // SetConductivity does.
            m_conductivityTypes.Columns.Add(DATACOLUMNTYPEID, typeof(Int32));
            m_conductivityTypes.Columns.Add(DATACOLUMNCOMMANDSTRING, typeof(string));

            // The same local is reused for both rows; each row stores the enum as its int value.
            ConductivityType typeId;
            DataRow row = m_conductivityTypes.NewRow();
            typeId = ConductivityType.Seawater;
            row[DATACOLUMNTYPEID] = (int)typeId;
            // The display text comes from LoggerController for the enum value, not from a resource
            // string in this control.
            row[DATACOLUMNCOMMANDSTRING] = LoggerController.GetConductivityTypeString(typeId);
            m_conductivityTypes.Rows.Add(row);
            row = m_conductivityTypes.NewRow();
            typeId = ConductivityType.Freshwater;
            row[DATACOLUMNTYPEID] = (int)typeId;
            row[DATACOLUMNCOMMANDSTRING] = LoggerController.GetConductivityTypeString(typeId);
            m_conductivityTypes.Rows.Add(row);
            // Marks both rows as unchanged, so the table carries no pending added rows.
            m_conductivityTypes.AcceptChanges();
            // DataSource is assigned before DisplayMember and ValueMember, matching the order used
            // for the sample-method combo.
            comboBoxConductivitytype.DataSource = m_conductivityTypes;
            comboBoxConductivitytype.DisplayMember = DATACOLUMNCOMMANDSTRING;
            comboBoxConductivitytype.ValueMember = DATACOLUMNTYPEID;
        }

        // To reset a progressbar
        private void ResetProgressBar(TextProgressBar textProgressBar)
        {
            // The bar is reset to 0 of 100 with the "unknown" text. UpdateProgressBar replaces
            // these values only when it is given a value that fits.
            textProgressBar.Text = AppStrings.appUnknown;
            // Value goes to 0 before Maximum changes, so it stays inside the range whatever the
            // previous maximum was.
            textProgressBar.Value = 0;
            textProgressBar.Maximum = 100;
        }

        private void SetAltitude(LocationLoggerSettings loggerSettings)
        {
            // Logger.HasAltitude decides from the logger type alone; the panel is shown even if
            // the stored altitude value is zero.
            if (Logger.HasAltitude(loggerSettings.LoggerType))
            {
                panelAltitude.Visible = true;
                // The stored value and unit are converted to the application's altitude unit, and
                // GuiUnit supplies the label text.
                ValueUnit altitude = UnitConvertWrapper.ConvertValueUnitToApplicationUnit(loggerSettings.AltitudeValue, 
                    loggerSettings.AltitudeUnit, ParameterType.Altitude);
                // The altitude is shown as a whole number in the application unit. Math.Round
                // rounds halves to even, so 12.6 gives 13 and 12.5 gives 12.
                textBoxAltitudeValue.Text = ((int)Math.Round(altitude.Value)).ToString();
                labelAltitudeUnit.Text = altitude.GuiUnit;
            }
            else
            {
                // Explicitly hidden here as well, although CleanControl has already hidden it.
                panelAltitude.Visible = false;
            }
        }

        // Checks for battery and memory values and makes sure they's not above the max values
        private void SetBatteryAndMemory(LocationLoggerSettings loggerSettings)
        {
            // For an unknown status both bars keep their reset state, and for an unknown (negative)
            // capacity the samples bar does. Battery is shown on a 0-100 scale, so 85 gives an 85%
            // bar labelled "85%".
            if (loggerSettings.Status != LoggerStatus.Unknown && loggerSettings.Capacity > -1)
            {
                // Example: 12000 samples taken of a 24000 capacity gives a half-full bar labelled
                // "12000 / 24000".
                UpdateProgressBar(textProgressBarSamplesTaken, loggerSettings.SamplesTaken, loggerSettings.Capacity,
                    loggerSettings.SamplesTaken + " / " + loggerSettings.Capacity);
            }
            // Battery does not depend on Capacity, so it is filled for every known status even
            // when capacity is negative.
            if (loggerSettings.Status != LoggerStatus.Unknown)
            {
                UpdateProgressBar(textProgressBarBatteryLeft, loggerSettings.BatteryLeft, 100,
                    loggerSettings.BatteryLeft + "%");
            }
        }

        /// <summary>
        /// Shows conductivity range, unit and type for CTD Divers, and leaves the panel hidden for
        /// other types.
        /// </summary>
        private void SetConductivity(LocationLoggerSettings loggerSettings)
        {
            // Only CTD Divers show conductivity. For other types the panel stays hidden from
            // CleanControl.
            if (Logger.IsCTDDiver(loggerSettings.LoggerType))
            {
                panelConductivity.Visible = true;
                // Utility picks a numeric format string from the range value and its unit, which
                // controls how many decimals the value label shows.
                string numberFormatExpression = Utility.GetNumberOfDigitsForConductivity(
                    loggerSettings.ConductivityRangeValue, loggerSettings.ConductivityRangeUnit);
                labelConductivityValue.Text =
                    loggerSettings.ConductivityRangeValue.ToString(numberFormatExpression);
                // The unit label shows the unit's ToString text directly, with no conversion to an
                // application unit.
                labelConductivityRangeUnit.Text = loggerSettings.ConductivityRangeUnit.ToString();
                // The stored conductivity setting is mapped to the ConductivityType enum before
                // selecting the matching combo row.
                ConductivityType conductivityType = LoggerController.GetConductivityType(
                    loggerSettings.ConductivityType);
                // The value is cast to int to match the type_id column used as ValueMember.
                comboBoxConductivitytype.SelectedValue = (int)conductivityType;
            }
        }

        /// <summary>
        /// Switches between the sample-rate and record-interval labels from the method short name
        /// currently selected in the combo.
        /// </summary>
        private void SetEventBasedParameters()
        {
            // Event-based methods show the sample-rate label, and all others show the
            // record-interval label.
            if (!SamplingMethodController.IsEventBase((string)comboBoxSampleMethod.SelectedValue))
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
        /// Statuses not listed here, including Unknown, hide the status label.
        /// </summary>
        private void SetLoggerStatusLabel(LoggerStatus loggerStatus)
        {
            // Each known state sets colour, text and visibility together, so a later call with a
            // different state fully replaces the earlier look.
            switch (loggerStatus)
            {
                case LoggerStatus.DataLogging:
                    labelStatus.ForeColor = System.Drawing.Color.Green;
                    labelStatus.Text = AppStrings.appLblLoggerStatusStarted;
                    labelStatus.Visible = true;
                    break;
                case LoggerStatus.NotRunning:
                    labelStatus.ForeColor = System.Drawing.Color.Red;
                    labelStatus.Text = AppStrings.appLblLoggerStatusStopped;
                    labelStatus.Visible = true;
                    break;
                case LoggerStatus.WaitingForStart:
                    labelStatus.ForeColor = System.Drawing.Color.Orange;
                    labelStatus.Text = AppStrings.appLblLoggerStatusFutureStart;
                    labelStatus.Visible = true;
                    break;
                default:
                    labelStatus.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Combines the logger's display name with a product ID looked up from type and pressure
        /// range.
        /// </summary>
        private void SetLoggerTypeAndPartNo(LocationLoggerSettings loggerSettings)
        {

            // The singleton LoggerController is used for both the name and the product ID lookup.
            LoggerController loggerController = LoggerController.GetInstance();

            labelType.Text = loggerController.GetLoggerNameByType(loggerSettings.LoggerType);
            // The range is converted to cmH2O and floored before the product ID lookup, so 1000.7
            // cmH2O is looked up as 1000.
            string productId =
                loggerController.GetLoggerProductIdByTypeAndRange(loggerSettings.LoggerType,
                    Math.Floor(UnitConvertWrapper.ConvertPressureToCMH2O(loggerSettings.PressureRangeValue,
                        loggerSettings.PressureRangeUnit)));
            // Example: a name "Diver" with product ID "X" yields "Diver (X)".
            labelType.Text += " (" + productId + ")";
        }

        /// <summary>
        /// Converts the pressure range through cmH2O into the user's Diver pressure unit and
        /// formats it, falling back to the raw logger value and unit on any failure.
        /// </summary>
        private void SetPressureRange(LocationLoggerSettings loggerSettings)
        {
            // Only units.DiverPressureUnit is read from the current application unit selection.
            ApplicationUnitSelections units = new ApplicationUnitSelections();
            units = ApplicationUnitController.GetInstance().CurrentApplicationUnits;

            // "F1" is kept if the conversion fails, so a raw value of 10 shows as "10.0".
            string numberFormatExpression = "F1";
            string pressureUnit;
            double pressureRangeValue;

            try
            {
                // cmH2O is the common intermediate unit; both the absolute-pressure adjustment and
                // the product ID lookup in SetLoggerTypeAndPartNo use it.
                pressureRangeValue = UnitConvertWrapper.ConvertPressureToCMH2O(loggerSettings.PressureRangeValue, loggerSettings.PressureRangeUnit);
                // The absolute-pressure adjustment is applied in cmH2O, before conversion to the
                // user's pressure unit.
                pressureRangeValue = Logger.AdjustPressureRangeOnGUIForDiverWithAbsolutePressure(Logger.IsDiverWithAbsPressure(loggerSettings.LoggerType), pressureRangeValue);

                // Maps the user's export unit name to the unit used for pressure ranges, which is
                // also passed to the digit-count helper.
                pressureUnit = Utility.GetCorrespondingPressureRangeUnit(units.DiverPressureUnit.ExportName);
                // Converts from cmH2O to that range unit; an exception here or in any earlier step
                // leads to the fallback below.
                pressureRangeValue = UnitConvertWrapper.ConvertPressure(pressureRangeValue, "cmH2O", pressureUnit);

                // Find and set correct number of digits
                numberFormatExpression = Utility.GetNumberOfDigitsForPressureRange(pressureRangeValue, pressureUnit);
            }
            catch
            {
                // On any conversion failure the logger's own unit and unconverted value are shown.
                pressureUnit = loggerSettings.PressureRangeUnit.ToString();
                pressureRangeValue = loggerSettings.PressureRangeValue;
            }

            // Unit and value are written once after the try, so the two labels always come from
            // the same branch.
            labelPressureRangeUnit.Text = pressureUnit;
            // In the fallback, the raw value is formatted with "F1" unless the digit-count lookup
            // had already succeeded before the failure.
            labelPressureRangeValue.Text = pressureRangeValue.ToString(numberFormatExpression);
        }

        /// <summary>
        /// Splits the stored sample rate and method into the values the combos and text boxes show,
        /// mapping averaging and event-based methods to generic short names.
        /// </summary>
        private void SetSampleMethod(LocationLoggerSettings loggerSettings)
        {
            string sampleValue = "";
            LoggerSampleRateUnit sampleUnit = LoggerSampleRateUnit.Second;
            // Both ref arguments start with defaults, Second and an empty value, which stay in
            // place if the parser leaves them unchanged.
            SamplingMethod.GetUnitAndValueFromSampleRate(loggerSettings.SampleRate, ref sampleUnit, ref sampleValue);
            // An empty sample value becomes null so that the numeric box shows nothing.
            textBoxSampleRateValue.NumericValue = (sampleValue == "") ? null : sampleValue;
            // The index is the enum ordinal, so the combo items must stay in enum order. The value
            // must also be below the item count: four items here, three in the fast-rate combo.
            comboBoxSampleRateUnit.SelectedIndex = (int)sampleUnit;

            // A local copy is rewritten below to the generic short name, while loggerSettings
            // keeps the specific method.
            string sampleMethod = loggerSettings.SampleMethod;
            // Hidden first so that only the averaging branch can turn it on here.
            panelFastInterval.Visible = false;

            // Averaging methods carry their fast interval inside the method string itself, after
            // the first character.
            if (m_samplingMethodController.IsAveragingSampleMethod(sampleMethod))
            {
                // This drops the first character and keeps the rest. A method of length n yields
                // the remaining n-1 characters.
                string fastSampleRate = sampleMethod.Substring(1,
                    (sampleMethod.Length - "A".Length));
                string fastSampleValue = "";
                LoggerSampleRateUnit fastSampleUnit = LoggerSampleRateUnit.Second;
                SamplingMethod.GetUnitAndValueFromSampleRate(fastSampleRate, ref fastSampleUnit, ref fastSampleValue);
                // The same ordinal rule as for the main unit combo applies, but with three items.
                comboBoxFastSampleRateUnit.SelectedIndex = (int)fastSampleUnit;
                // As for the main rate, an empty parse result leaves the box blank rather than
                // showing zero.
                if (fastSampleValue == "")
                {
                    textBoxFastSampleRateValue.NumericValue = null;
                }
                else
                {
                    textBoxFastSampleRateValue.NumericValue = fastSampleValue;
                }
                // The combo only holds generic short names, so averaging and event-based methods
                // are mapped to theirs. Their parameters are shown in separate fields.
                sampleMethod = SamplingMethodController.GetAveragingShortName();
                // ShowExtendedSampleMethodParameters, called at the end, recomputes this
                // visibility from the value the combo actually selected.
                panelFastInterval.Visible = true;
            }
            else if (SamplingMethodController.IsEventBase(sampleMethod))
            {
                // The percentage is extracted from the specific event-based method string into the
                // threshold box.
                textBoxThresholdValue.Text =
                    SamplingMethodController.GetEventBasedPercent(sampleMethod);
                // The panelThreshold visibility is not set here; it follows from the selection
                // made below.
                sampleMethod = SamplingMethodController.GetEventBaseShortName();
            }

            // If the short name is not in the list, nothing is selected and
            // ShowExtendedSampleMethodParameters leaves both extra panels hidden. The list holds
            // the short names padded to four characters ("T   "), so the method is padded too.
            comboBoxSampleMethod.SelectedValue = sampleMethod.PadRight(4);
            // Must run after the SelectedValue assignment, since it reads the combo's selection to
            // choose a panel.
            ShowExtendedSampleMethodParameters();
        }

        /// <summary>
        /// Fills the started and stops labels, computing a stop time only when start time,
        /// capacity, method and status all allow it; every other path leaves or sets "-".
        /// </summary>
        private void SetStartAndStopTime(LocationLoggerSettings loggerSettings)
        {
            // The panel is shown for every settings record, even when both labels end up as "-".
            panelStartStopTime.Visible = true;

            // A StartTime of DateTime.MinValue means no start time, and both labels stay "-".
            if (loggerSettings.StartTime != DateTime.MinValue)
            {
                // Uses DateTime's default ToString, which formats with the current culture, like
                // the stop time below.
                labelStartedTime.Text = loggerSettings.StartTime.ToString();

                // A capacity below zero gives no stop time.
                if (loggerSettings.Capacity > -1)
                {
                    // A stop time is only computed for fixed and averaging methods.
                    if (SamplingMethodController.GetInstance().IsFixedSampleMethod(loggerSettings.SampleMethod) ||
                        SamplingMethodController.GetInstance().IsAveragingSampleMethod(loggerSettings.SampleMethod))
                    {
                        // Both statuses are computed from Capacity, so a logger that is waiting to
                        // start gets the stop time it would reach after its full run.
                        if (loggerSettings.Status == LoggerStatus.DataLogging ||
                            loggerSettings.Status == LoggerStatus.WaitingForStart)
                        {
                            // A running or waiting logger stops when its full capacity is
                            // recorded, so the stop time is calculated from Capacity.
                            labelStopsTime.Text = Utility.CalculateStopTime(
                                loggerSettings.StartTime, loggerSettings.SampleRate, loggerSettings.Capacity).
                                ToString(Thread.CurrentThread.CurrentCulture);
                        }
                        else if (loggerSettings.Status == LoggerStatus.NotRunning && loggerSettings.SamplesTaken > 0)
                        {
                            // A stopped logger is given the time of its last sample, calculated
                            // from SamplesTaken.
                            labelStopsTime.Text = Utility.CalculateStopTime(
                                loggerSettings.StartTime, loggerSettings.SampleRate, loggerSettings.SamplesTaken).
                                ToString(Thread.CurrentThread.CurrentCulture);
                        }
                        else
                        {
                            // A stopped logger with no samples shows neither a start time nor a
                            // stop time.
                            labelStartedTime.Text = "-";
                            // Overwrites the start time set above, so this case shows "-" in both
                            // labels.
                            labelStopsTime.Text = "-";
                        }
                    }
                    else
                    {
                        // Methods that are neither fixed nor averaging, such as event-based ones,
                        // get no stop time.
                        labelStopsTime.Text = "-";
                    }
                }
                else
                {
                    // A negative capacity shows the start time but no stop time.
                    labelStopsTime.Text = "-";
                }
            }
        }

        #endregion Sub PopulateDataWithLoggerSetting Helper Routines

        /// <summary>
        /// At most one extra panel is shown: fast interval for averaging, or threshold for
        /// event-based. Both stay hidden when nothing is selected.
        /// </summary>
        private void ShowExtendedSampleMethodParameters()
        {
            // Hiding both first makes the result depend only on the current selection, whatever
            // earlier calls had shown.
            panelThreshold.Visible = false;
            panelFastInterval.Visible = false;

            // SelectedIndex of -1, as set by CleanControl or when the short name is not in the
            // list, leaves both panels hidden.
            if (comboBoxSampleMethod.SelectedIndex >= 0)
            {
                // The check uses the combo's generic short name, which SetSampleMethod has already
                // mapped from the specific method.
                if (m_samplingMethodController.IsAveragingSampleMethod((string)comboBoxSampleMethod.SelectedValue))
                {
                    panelFastInterval.Visible = true;
                }
                else if (m_samplingMethodController.IsEventBasedSampleMethod((string)comboBoxSampleMethod.SelectedValue))
                {
                    // Event-based is checked only when the method is not averaging, so at most one
                    // panel is turned on.
                    panelThreshold.Visible = true;
                }
            }
        }

        // To change a progressbars values
        private void UpdateProgressBar(TextProgressBar textProgressBar, Int32 value,
            Int32 maximum, string label)
        {
            // Maximum is set before Value so that a value up to the new maximum is accepted by the
            // progress bar.
            textProgressBar.Maximum = maximum;
            // A value above the maximum shows an empty bar and keeps the previous text, which is
            // the "unknown" text set by ResetProgressBar. For example, 30000 samples with a
            // capacity of 24000 gives an empty bar.
            textProgressBar.Value = (value > maximum) ? 0 : value;
            // Example: 85 with a maximum of 100 becomes an 85 value with the given label, while
            // 120 leaves a 0 value and the previous text.
            textProgressBar.Text = (value > maximum) ? textProgressBar.Text : label;
        }

        #endregion Private Methods
    }
}
