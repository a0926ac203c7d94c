namespace DiverOffice.Gui
{
    partial class FormDiver
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDiver));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.labelPressureRangeUnit = new System.Windows.Forms.Label();
            this.labelAltitudeUnit = new System.Windows.Forms.Label();
            this.labelSerialNumberValue = new System.Windows.Forms.Label();
            this.labelPressureRangeValue = new System.Windows.Forms.Label();
            this.labelAltitude = new System.Windows.Forms.Label();
            this.labelPressureRange = new System.Windows.Forms.Label();
            this.labelBatteryLeft = new System.Windows.Forms.Label();
            this.labelMemoryLeft = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.comboBoxSampleRateUnit = new System.Windows.Forms.ComboBox();
            this.comboBoxSampleMethod = new System.Windows.Forms.ComboBox();
            this.labelSampleRate = new System.Windows.Forms.Label();
            this.labelSampleMethod = new System.Windows.Forms.Label();
            this.labelType = new System.Windows.Forms.Label();
            this.labelSerialNumber = new System.Windows.Forms.Label();
            this.labelLocation = new System.Windows.Forms.Label();
            this.labelFirmwareVersionValue = new System.Windows.Forms.Label();
            this.labelFirmwareVersion = new System.Windows.Forms.Label();
            this.labelConductivityRangeUnit = new System.Windows.Forms.Label();
            this.labelConductivityRangeValue = new System.Windows.Forms.Label();
            this.labelConductivityRange = new System.Windows.Forms.Label();
            this.comboBoxConductivityRange = new System.Windows.Forms.ComboBox();
            this.comboBoxConductivitytype = new System.Windows.Forms.ComboBox();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxActualData = new System.Windows.Forms.GroupBox();
            this.dataGridViewActualData = new System.Windows.Forms.DataGridView();
            this.dgvDateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvParameterName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvParameterValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvParameterUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvSequence = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelThreshold = new System.Windows.Forms.Panel();
            this.labelThreshold = new System.Windows.Forms.Label();
            this.textBoxThresholdValue = new DiverOffice.Gui.Controls.NumericTextBox();
            this.labelPercentSign = new System.Windows.Forms.Label();
            this.panelFastInterval = new System.Windows.Forms.Panel();
            this.comboBoxFastSampleRateUnit = new System.Windows.Forms.ComboBox();
            this.textBoxFastSampleRateValue = new DiverOffice.Gui.Controls.NumericTextBox();
            this.labelFastInterval = new System.Windows.Forms.Label();
            this.panelTotalisation = new System.Windows.Forms.Panel();
            this.NumericTextBoxTotalisation = new DiverOffice.Gui.Controls.NumericTextBox();
            this.labelTotalisation = new System.Windows.Forms.Label();
            this.labelStartTime = new System.Windows.Forms.Label();
            this.labelStopTime = new System.Windows.Forms.Label();
            this.labelStartTimeValue = new System.Windows.Forms.Label();
            this.labelStopTimeValue = new System.Windows.Forms.Label();
            this.groupBoxDiverProperties = new System.Windows.Forms.GroupBox();
            this.textProgressBarBatteryLeft = new WinFormControls.TextProgressBar();
            this.textProgressBarSamplesTaken = new WinFormControls.TextProgressBar();
            this.NumericTextBoxFlow = new DiverOffice.Gui.Controls.NumericTextBox();
            this.textBoxFlowUnit = new System.Windows.Forms.TextBox();
            this.groupBoxConfigureDiver = new System.Windows.Forms.GroupBox();
            this.panelUidUtc = new System.Windows.Forms.Panel();
            this.checkBoxProgramUid = new System.Windows.Forms.CheckBox();
            this.textBoxUtc = new System.Windows.Forms.TextBox();
            this.labelUtc = new System.Windows.Forms.Label();
            this.textBoxUid = new System.Windows.Forms.TextBox();
            this.labelUid = new System.Windows.Forms.Label();
            this.comboBoxLocation = new System.Windows.Forms.ComboBox();
            this.labelRecordInterval = new System.Windows.Forms.Label();
            this.labelConductivityType = new System.Windows.Forms.Label();
            this.textBoxAltitudeValue = new DiverOffice.Gui.Controls.NumericTextBox();
            this.textBoxSampleRateValue = new DiverOffice.Gui.Controls.NumericTextBox();
            this.statusStripDiver = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusWarningImage = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBarData = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.toolStripDiver = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSettings = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonData = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButtonDataDownloadMethods = new System.Windows.Forms.ToolStripDropDownButton();
            this.allDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lastDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backupDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nonCorruptDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonCertificate = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDiagnosticData = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRealTimeData = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparatorStart = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonStartStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonProgram = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonQuickProgram = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdateFirmware = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparatorCTD = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCalibrate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCalibrationHistory = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparatorHelp = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
            this.timerLiveUpdate = new System.Windows.Forms.Timer(this.components);
            this.timerKeepDxtAlive = new System.Windows.Forms.Timer(this.components);
            this.groupBoxActualData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewActualData)).BeginInit();
            this.panelThreshold.SuspendLayout();
            this.panelFastInterval.SuspendLayout();
            this.panelTotalisation.SuspendLayout();
            this.groupBoxDiverProperties.SuspendLayout();
            this.groupBoxConfigureDiver.SuspendLayout();
            this.panelUidUtc.SuspendLayout();
            this.statusStripDiver.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.toolStripDiver.SuspendLayout();
            this.SuspendLayout();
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
            // labelStatus
            // 
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.Name = "labelStatus";
            // 
            // comboBoxSampleRateUnit
            // 
            this.comboBoxSampleRateUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSampleRateUnit.Items.AddRange(new object[] {
            resources.GetString("comboBoxSampleRateUnit.Items"),
            resources.GetString("comboBoxSampleRateUnit.Items1"),
            resources.GetString("comboBoxSampleRateUnit.Items2"),
            resources.GetString("comboBoxSampleRateUnit.Items3")});
            resources.ApplyResources(this.comboBoxSampleRateUnit, "comboBoxSampleRateUnit");
            this.comboBoxSampleRateUnit.Name = "comboBoxSampleRateUnit";
            this.comboBoxSampleRateUnit.SelectedIndexChanged += new System.EventHandler(this.ComboBoxSampleRateUnit_SelectedIndexChanged);
            this.comboBoxSampleRateUnit.TextChanged += new System.EventHandler(this.ComboBoxSampleRateUnit_TextChanged);
            // 
            // comboBoxSampleMethod
            // 
            this.comboBoxSampleMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxSampleMethod, "comboBoxSampleMethod");
            this.comboBoxSampleMethod.Name = "comboBoxSampleMethod";
            this.comboBoxSampleMethod.SelectedIndexChanged += new System.EventHandler(this.ComboBoxSampleMethod_SelectedIndexChanged);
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
            // labelLocation
            // 
            resources.ApplyResources(this.labelLocation, "labelLocation");
            this.labelLocation.Name = "labelLocation";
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
            // comboBoxConductivityRange
            // 
            this.comboBoxConductivityRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConductivityRange.Items.AddRange(new object[] {
            resources.GetString("comboBoxConductivityRange.Items"),
            resources.GetString("comboBoxConductivityRange.Items1")});
            resources.ApplyResources(this.comboBoxConductivityRange, "comboBoxConductivityRange");
            this.comboBoxConductivityRange.Name = "comboBoxConductivityRange";
            this.comboBoxConductivityRange.SelectedIndexChanged += new System.EventHandler(this.ComboBoxConductivityRange_SelectedIndexChanged);
            // 
            // comboBoxConductivitytype
            // 
            this.comboBoxConductivitytype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxConductivitytype, "comboBoxConductivitytype");
            this.comboBoxConductivitytype.Name = "comboBoxConductivitytype";
            this.comboBoxConductivitytype.SelectedIndexChanged += new System.EventHandler(this.ComboBoxConductivitytype_SelectedIndexChanged);
            // 
            // buttonRefresh
            // 
            resources.ApplyResources(this.buttonRefresh, "buttonRefresh");
            this.buttonRefresh.Name = "buttonRefresh";
            this.toolTip1.SetToolTip(this.buttonRefresh, resources.GetString("buttonRefresh.ToolTip"));
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.ButtonRefresh_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.toolTip1.SetToolTip(this.buttonClose, resources.GetString("buttonClose.ToolTip"));
            this.buttonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.toolTip1.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // groupBoxActualData
            // 
            this.groupBoxActualData.Controls.Add(this.dataGridViewActualData);
            this.groupBoxActualData.Controls.Add(this.buttonRefresh);
            resources.ApplyResources(this.groupBoxActualData, "groupBoxActualData");
            this.groupBoxActualData.Name = "groupBoxActualData";
            this.groupBoxActualData.TabStop = false;
            // 
            // dataGridViewActualData
            // 
            this.dataGridViewActualData.AllowUserToAddRows = false;
            this.dataGridViewActualData.AllowUserToDeleteRows = false;
            this.dataGridViewActualData.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.LightCyan;
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.dataGridViewActualData.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewActualData.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewActualData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewActualData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvDateTime,
            this.dgvParameterName,
            this.dgvParameterValue,
            this.dgvParameterUnit,
            this.dgvSequence});
            this.dataGridViewActualData.EnableHeadersVisualStyles = false;
            resources.ApplyResources(this.dataGridViewActualData, "dataGridViewActualData");
            this.dataGridViewActualData.MultiSelect = false;
            this.dataGridViewActualData.Name = "dataGridViewActualData";
            this.dataGridViewActualData.ReadOnly = true;
            this.dataGridViewActualData.RowHeadersVisible = false;
            this.dataGridViewActualData.RowTemplate.Height = 20;
            this.dataGridViewActualData.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewActualData.ShowCellErrors = false;
            this.dataGridViewActualData.TabStop = false;
            this.dataGridViewActualData.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.DataGridViewActualData_CellFormatting);
            this.dataGridViewActualData.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.DataGridViewActualData_DataBindingComplete);
            // 
            // dgvDateTime
            // 
            this.dgvDateTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvDateTime.DataPropertyName = "dateandtime";
            resources.ApplyResources(this.dgvDateTime, "dgvDateTime");
            this.dgvDateTime.Name = "dgvDateTime";
            this.dgvDateTime.ReadOnly = true;
            this.dgvDateTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvParameterName
            // 
            this.dgvParameterName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dgvParameterName.DataPropertyName = "parameter";
            resources.ApplyResources(this.dgvParameterName, "dgvParameterName");
            this.dgvParameterName.Name = "dgvParameterName";
            this.dgvParameterName.ReadOnly = true;
            this.dgvParameterName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvParameterValue
            // 
            this.dgvParameterValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dgvParameterValue.DataPropertyName = "value";
            resources.ApplyResources(this.dgvParameterValue, "dgvParameterValue");
            this.dgvParameterValue.Name = "dgvParameterValue";
            this.dgvParameterValue.ReadOnly = true;
            this.dgvParameterValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvParameterUnit
            // 
            this.dgvParameterUnit.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dgvParameterUnit.DataPropertyName = "unit";
            resources.ApplyResources(this.dgvParameterUnit, "dgvParameterUnit");
            this.dgvParameterUnit.Name = "dgvParameterUnit";
            this.dgvParameterUnit.ReadOnly = true;
            this.dgvParameterUnit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvSequence
            // 
            this.dgvSequence.DataPropertyName = "sequence";
            resources.ApplyResources(this.dgvSequence, "dgvSequence");
            this.dgvSequence.Name = "dgvSequence";
            this.dgvSequence.ReadOnly = true;
            this.dgvSequence.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // panelThreshold
            // 
            this.panelThreshold.Controls.Add(this.labelThreshold);
            this.panelThreshold.Controls.Add(this.textBoxThresholdValue);
            this.panelThreshold.Controls.Add(this.labelPercentSign);
            resources.ApplyResources(this.panelThreshold, "panelThreshold");
            this.panelThreshold.Name = "panelThreshold";
            // 
            // labelThreshold
            // 
            resources.ApplyResources(this.labelThreshold, "labelThreshold");
            this.labelThreshold.Name = "labelThreshold";
            // 
            // textBoxThresholdValue
            // 
            this.textBoxThresholdValue.AllowDecimal = true;
            this.textBoxThresholdValue.AllowNegative = false;
            this.textBoxThresholdValue.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.textBoxThresholdValue.CheckPrecision = false;
            resources.ApplyResources(this.textBoxThresholdValue, "textBoxThresholdValue");
            this.textBoxThresholdValue.Maximum = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.textBoxThresholdValue.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.textBoxThresholdValue.Name = "textBoxThresholdValue";
            this.textBoxThresholdValue.NumericPrecision = 4;
            this.textBoxThresholdValue.NumericScaleOnFocus = 0;
            this.textBoxThresholdValue.NumericScaleOnLostFocus = 2;
            this.textBoxThresholdValue.NumericValue = null;
            this.textBoxThresholdValue.NumericValueChanged += new System.EventHandler(this.TextBoxThresholdValue_TextChanged);
            // 
            // labelPercentSign
            // 
            resources.ApplyResources(this.labelPercentSign, "labelPercentSign");
            this.labelPercentSign.Name = "labelPercentSign";
            // 
            // panelFastInterval
            // 
            this.panelFastInterval.Controls.Add(this.comboBoxFastSampleRateUnit);
            this.panelFastInterval.Controls.Add(this.textBoxFastSampleRateValue);
            this.panelFastInterval.Controls.Add(this.labelFastInterval);
            this.panelFastInterval.Controls.Add(this.panelTotalisation);
            resources.ApplyResources(this.panelFastInterval, "panelFastInterval");
            this.panelFastInterval.Name = "panelFastInterval";
            // 
            // comboBoxFastSampleRateUnit
            // 
            this.comboBoxFastSampleRateUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFastSampleRateUnit.Items.AddRange(new object[] {
            resources.GetString("comboBoxFastSampleRateUnit.Items"),
            resources.GetString("comboBoxFastSampleRateUnit.Items1"),
            resources.GetString("comboBoxFastSampleRateUnit.Items2"),
            resources.GetString("comboBoxFastSampleRateUnit.Items3")});
            resources.ApplyResources(this.comboBoxFastSampleRateUnit, "comboBoxFastSampleRateUnit");
            this.comboBoxFastSampleRateUnit.Name = "comboBoxFastSampleRateUnit";
            this.comboBoxFastSampleRateUnit.SelectedIndexChanged += new System.EventHandler(this.ComboBoxFastSampleRateUnit_SelectedIndexChanged);
            // 
            // textBoxFastSampleRateValue
            // 
            this.textBoxFastSampleRateValue.AllowDecimal = false;
            this.textBoxFastSampleRateValue.AllowNegative = false;
            this.textBoxFastSampleRateValue.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.textBoxFastSampleRateValue.CheckPrecision = false;
            resources.ApplyResources(this.textBoxFastSampleRateValue, "textBoxFastSampleRateValue");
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
            this.textBoxFastSampleRateValue.NumericValueChanged += new System.EventHandler(this.TextBoxFastSampleRateValue_NumericValueChanged);
            // 
            // labelFastInterval
            // 
            resources.ApplyResources(this.labelFastInterval, "labelFastInterval");
            this.labelFastInterval.Name = "labelFastInterval";
            // 
            // panelTotalisation
            // 
            this.panelTotalisation.Controls.Add(this.NumericTextBoxTotalisation);
            this.panelTotalisation.Controls.Add(this.labelTotalisation);
            resources.ApplyResources(this.panelTotalisation, "panelTotalisation");
            this.panelTotalisation.Name = "panelTotalisation";
            // 
            // NumericTextBoxTotalisation
            // 
            this.NumericTextBoxTotalisation.AllowDecimal = true;
            this.NumericTextBoxTotalisation.AllowNegative = false;
            this.NumericTextBoxTotalisation.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.NumericTextBoxTotalisation.CheckPrecision = false;
            resources.ApplyResources(this.NumericTextBoxTotalisation, "NumericTextBoxTotalisation");
            this.NumericTextBoxTotalisation.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.NumericTextBoxTotalisation.Minimum = new decimal(new int[] {
            999,
            0,
            0,
            -2147483648});
            this.NumericTextBoxTotalisation.Name = "NumericTextBoxTotalisation";
            this.NumericTextBoxTotalisation.NumericPrecision = 8;
            this.NumericTextBoxTotalisation.NumericScaleOnFocus = 2;
            this.NumericTextBoxTotalisation.NumericScaleOnLostFocus = 2;
            this.NumericTextBoxTotalisation.NumericValue = null;
            // 
            // labelTotalisation
            // 
            resources.ApplyResources(this.labelTotalisation, "labelTotalisation");
            this.labelTotalisation.Name = "labelTotalisation";
            // 
            // labelStartTime
            // 
            resources.ApplyResources(this.labelStartTime, "labelStartTime");
            this.labelStartTime.Name = "labelStartTime";
            // 
            // labelStopTime
            // 
            resources.ApplyResources(this.labelStopTime, "labelStopTime");
            this.labelStopTime.Name = "labelStopTime";
            // 
            // labelStartTimeValue
            // 
            resources.ApplyResources(this.labelStartTimeValue, "labelStartTimeValue");
            this.labelStartTimeValue.Name = "labelStartTimeValue";
            // 
            // labelStopTimeValue
            // 
            resources.ApplyResources(this.labelStopTimeValue, "labelStopTimeValue");
            this.labelStopTimeValue.Name = "labelStopTimeValue";
            // 
            // groupBoxDiverProperties
            // 
            this.groupBoxDiverProperties.Controls.Add(this.textProgressBarBatteryLeft);
            this.groupBoxDiverProperties.Controls.Add(this.textProgressBarSamplesTaken);
            this.groupBoxDiverProperties.Controls.Add(this.labelStopTimeValue);
            this.groupBoxDiverProperties.Controls.Add(this.labelStartTimeValue);
            this.groupBoxDiverProperties.Controls.Add(this.labelStopTime);
            this.groupBoxDiverProperties.Controls.Add(this.labelStartTime);
            this.groupBoxDiverProperties.Controls.Add(this.labelSerialNumberValue);
            this.groupBoxDiverProperties.Controls.Add(this.labelBatteryLeft);
            this.groupBoxDiverProperties.Controls.Add(this.labelMemoryLeft);
            this.groupBoxDiverProperties.Controls.Add(this.labelStatus);
            this.groupBoxDiverProperties.Controls.Add(this.labelType);
            this.groupBoxDiverProperties.Controls.Add(this.labelSerialNumber);
            this.groupBoxDiverProperties.Controls.Add(this.labelFirmwareVersion);
            this.groupBoxDiverProperties.Controls.Add(this.labelPressureRange);
            this.groupBoxDiverProperties.Controls.Add(this.labelPressureRangeValue);
            this.groupBoxDiverProperties.Controls.Add(this.labelFirmwareVersionValue);
            this.groupBoxDiverProperties.Controls.Add(this.labelPressureRangeUnit);
            this.groupBoxDiverProperties.Controls.Add(this.NumericTextBoxFlow);
            this.groupBoxDiverProperties.Controls.Add(this.textBoxFlowUnit);
            resources.ApplyResources(this.groupBoxDiverProperties, "groupBoxDiverProperties");
            this.groupBoxDiverProperties.Name = "groupBoxDiverProperties";
            this.groupBoxDiverProperties.TabStop = false;
            // 
            // textProgressBarBatteryLeft
            // 
            this.textProgressBarBatteryLeft.BackColor = System.Drawing.Color.LightGray;
            this.textProgressBarBatteryLeft.ForeColor = System.Drawing.Color.Lime;
            resources.ApplyResources(this.textProgressBarBatteryLeft, "textProgressBarBatteryLeft");
            this.textProgressBarBatteryLeft.Name = "textProgressBarBatteryLeft";
            this.textProgressBarBatteryLeft.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // textProgressBarSamplesTaken
            // 
            this.textProgressBarSamplesTaken.BackColor = System.Drawing.Color.LightGray;
            this.textProgressBarSamplesTaken.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.textProgressBarSamplesTaken, "textProgressBarSamplesTaken");
            this.textProgressBarSamplesTaken.Maximum = 24000;
            this.textProgressBarSamplesTaken.Name = "textProgressBarSamplesTaken";
            this.textProgressBarSamplesTaken.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // NumericTextBoxFlow
            // 
            this.NumericTextBoxFlow.AllowDecimal = true;
            this.NumericTextBoxFlow.AllowNegative = false;
            this.NumericTextBoxFlow.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.NumericTextBoxFlow.CheckPrecision = false;
            resources.ApplyResources(this.NumericTextBoxFlow, "NumericTextBoxFlow");
            this.NumericTextBoxFlow.Maximum = new decimal(new int[] {
            32767999,
            0,
            0,
            196608});
            this.NumericTextBoxFlow.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.NumericTextBoxFlow.Name = "NumericTextBoxFlow";
            this.NumericTextBoxFlow.NumericPrecision = 8;
            this.NumericTextBoxFlow.NumericScaleOnFocus = 2;
            this.NumericTextBoxFlow.NumericScaleOnLostFocus = 2;
            this.NumericTextBoxFlow.NumericValue = null;
            // 
            // textBoxFlowUnit
            // 
            resources.ApplyResources(this.textBoxFlowUnit, "textBoxFlowUnit");
            this.textBoxFlowUnit.Name = "textBoxFlowUnit";
            // 
            // groupBoxConfigureDiver
            // 
            this.groupBoxConfigureDiver.BackColor = System.Drawing.SystemColors.Control;
            this.groupBoxConfigureDiver.Controls.Add(this.panelUidUtc);
            this.groupBoxConfigureDiver.Controls.Add(this.comboBoxLocation);
            this.groupBoxConfigureDiver.Controls.Add(this.labelRecordInterval);
            this.groupBoxConfigureDiver.Controls.Add(this.labelConductivityType);
            this.groupBoxConfigureDiver.Controls.Add(this.panelThreshold);
            this.groupBoxConfigureDiver.Controls.Add(this.labelAltitudeUnit);
            this.groupBoxConfigureDiver.Controls.Add(this.textBoxAltitudeValue);
            this.groupBoxConfigureDiver.Controls.Add(this.labelAltitude);
            this.groupBoxConfigureDiver.Controls.Add(this.panelFastInterval);
            this.groupBoxConfigureDiver.Controls.Add(this.comboBoxConductivitytype);
            this.groupBoxConfigureDiver.Controls.Add(this.comboBoxConductivityRange);
            this.groupBoxConfigureDiver.Controls.Add(this.labelConductivityRangeUnit);
            this.groupBoxConfigureDiver.Controls.Add(this.labelConductivityRangeValue);
            this.groupBoxConfigureDiver.Controls.Add(this.labelConductivityRange);
            this.groupBoxConfigureDiver.Controls.Add(this.comboBoxSampleRateUnit);
            this.groupBoxConfigureDiver.Controls.Add(this.comboBoxSampleMethod);
            this.groupBoxConfigureDiver.Controls.Add(this.textBoxSampleRateValue);
            this.groupBoxConfigureDiver.Controls.Add(this.labelSampleRate);
            this.groupBoxConfigureDiver.Controls.Add(this.labelSampleMethod);
            this.groupBoxConfigureDiver.Controls.Add(this.labelLocation);
            resources.ApplyResources(this.groupBoxConfigureDiver, "groupBoxConfigureDiver");
            this.groupBoxConfigureDiver.Name = "groupBoxConfigureDiver";
            this.groupBoxConfigureDiver.TabStop = false;
            // 
            // panelUidUtc
            // 
            this.panelUidUtc.Controls.Add(this.checkBoxProgramUid);
            this.panelUidUtc.Controls.Add(this.textBoxUtc);
            this.panelUidUtc.Controls.Add(this.labelUtc);
            this.panelUidUtc.Controls.Add(this.textBoxUid);
            this.panelUidUtc.Controls.Add(this.labelUid);
            resources.ApplyResources(this.panelUidUtc, "panelUidUtc");
            this.panelUidUtc.Name = "panelUidUtc";
            // 
            // checkBoxProgramUid
            // 
            resources.ApplyResources(this.checkBoxProgramUid, "checkBoxProgramUid");
            this.checkBoxProgramUid.Name = "checkBoxProgramUid";
            this.checkBoxProgramUid.UseVisualStyleBackColor = true;
            this.checkBoxProgramUid.CheckedChanged += new System.EventHandler(this.CheckBoxProgramUid_CheckedChanged);
            // 
            // textBoxUtc
            // 
            resources.ApplyResources(this.textBoxUtc, "textBoxUtc");
            this.textBoxUtc.Name = "textBoxUtc";
            // 
            // labelUtc
            // 
            resources.ApplyResources(this.labelUtc, "labelUtc");
            this.labelUtc.Name = "labelUtc";
            // 
            // textBoxUid
            // 
            resources.ApplyResources(this.textBoxUid, "textBoxUid");
            this.textBoxUid.Name = "textBoxUid";
            this.textBoxUid.TextChanged += new System.EventHandler(this.TextBoxUid_TextChanged);
            // 
            // labelUid
            // 
            resources.ApplyResources(this.labelUid, "labelUid");
            this.labelUid.Name = "labelUid";
            // 
            // comboBoxLocation
            // 
            this.comboBoxLocation.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxLocation, "comboBoxLocation");
            this.comboBoxLocation.Name = "comboBoxLocation";
            this.comboBoxLocation.SelectedValueChanged += new System.EventHandler(this.ComboBoxLocation_SelectedIndexChanged);
            this.comboBoxLocation.TextChanged += new System.EventHandler(this.ComboBoxLocation_TextChanged);
            this.comboBoxLocation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBoxLocation_KeyPress);
            // 
            // labelRecordInterval
            // 
            resources.ApplyResources(this.labelRecordInterval, "labelRecordInterval");
            this.labelRecordInterval.Name = "labelRecordInterval";
            // 
            // labelConductivityType
            // 
            resources.ApplyResources(this.labelConductivityType, "labelConductivityType");
            this.labelConductivityType.Name = "labelConductivityType";
            // 
            // textBoxAltitudeValue
            // 
            this.textBoxAltitudeValue.AllowDecimal = false;
            this.textBoxAltitudeValue.AllowNegative = true;
            this.textBoxAltitudeValue.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.textBoxAltitudeValue.CheckPrecision = false;
            resources.ApplyResources(this.textBoxAltitudeValue, "textBoxAltitudeValue");
            this.textBoxAltitudeValue.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.textBoxAltitudeValue.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.textBoxAltitudeValue.Name = "textBoxAltitudeValue";
            this.textBoxAltitudeValue.NumericPrecision = 8;
            this.textBoxAltitudeValue.NumericScaleOnFocus = 2;
            this.textBoxAltitudeValue.NumericScaleOnLostFocus = 2;
            this.textBoxAltitudeValue.NumericValue = null;
            this.textBoxAltitudeValue.NumericValueChanged += new System.EventHandler(this.TextBoxAltitudeValue_TextChanged);
            this.textBoxAltitudeValue.TextChanged += new System.EventHandler(this.TextBoxAltitudeValue_TextChanged);
            // 
            // textBoxSampleRateValue
            // 
            this.textBoxSampleRateValue.AllowDecimal = false;
            this.textBoxSampleRateValue.AllowNegative = false;
            this.textBoxSampleRateValue.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.textBoxSampleRateValue.CheckPrecision = false;
            resources.ApplyResources(this.textBoxSampleRateValue, "textBoxSampleRateValue");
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
            this.textBoxSampleRateValue.NumericValueChanged += new System.EventHandler(this.TextBoxSampleRateValue_TextChanged);
            this.textBoxSampleRateValue.TextChanged += new System.EventHandler(this.TextBoxSampleRateValue_TextChanged);
            // 
            // statusStripDiver
            // 
            this.statusStripDiver.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.statusStripDiver.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusWarningImage,
            this.toolStripProgressBarData,
            this.toolStripStatusLabel});
            resources.ApplyResources(this.statusStripDiver, "statusStripDiver");
            this.statusStripDiver.Name = "statusStripDiver";
            this.statusStripDiver.SizingGrip = false;
            // 
            // toolStripStatusWarningImage
            // 
            this.toolStripStatusWarningImage.Image = global::DiverOffice.Gui.Properties.Resources.Warning16;
            this.toolStripStatusWarningImage.Name = "toolStripStatusWarningImage";
            resources.ApplyResources(this.toolStripStatusWarningImage, "toolStripStatusWarningImage");
            // 
            // toolStripProgressBarData
            // 
            this.toolStripProgressBarData.Name = "toolStripProgressBarData";
            resources.ApplyResources(this.toolStripProgressBarData, "toolStripProgressBarData");
            this.toolStripProgressBarData.Step = 20;
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            resources.ApplyResources(this.toolStripStatusLabel, "toolStripStatusLabel");
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonClose);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PanelButtons_MouseDoubleClick);
            // 
            // toolStripDiver
            // 
            this.toolStripDiver.ImageScalingSize = new System.Drawing.Size(28, 28);
            this.toolStripDiver.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSettings,
            this.toolStripButtonData,
            this.toolStripDropDownButtonDataDownloadMethods,
            this.toolStripButtonCertificate,
            this.toolStripSeparator2,
            this.toolStripButtonDiagnosticData,
            this.toolStripButtonRealTimeData,
            this.toolStripSeparatorStart,
            this.toolStripButtonStartStop,
            this.toolStripButtonProgram,
            this.toolStripButtonQuickProgram,
            this.toolStripButtonUpdateFirmware,
            this.toolStripSeparatorCTD,
            this.toolStripButtonCalibrate,
            this.toolStripButtonCalibrationHistory,
            this.toolStripSeparatorHelp,
            this.toolStripButtonHelp});
            resources.ApplyResources(this.toolStripDiver, "toolStripDiver");
            this.toolStripDiver.Name = "toolStripDiver";
            // 
            // toolStripButtonSettings
            // 
            resources.ApplyResources(this.toolStripButtonSettings, "toolStripButtonSettings");
            this.toolStripButtonSettings.Name = "toolStripButtonSettings";
            this.toolStripButtonSettings.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.toolStripButtonSettings.Click += new System.EventHandler(this.ToolStripButtonSettings_Click);
            // 
            // toolStripButtonData
            // 
            resources.ApplyResources(this.toolStripButtonData, "toolStripButtonData");
            this.toolStripButtonData.Name = "toolStripButtonData";
            this.toolStripButtonData.Click += new System.EventHandler(this.ToolStripButtonData_Click);
            // 
            // toolStripDropDownButtonDataDownloadMethods
            // 
            this.toolStripDropDownButtonDataDownloadMethods.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.toolStripDropDownButtonDataDownloadMethods.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.allDataToolStripMenuItem,
            this.lastDataToolStripMenuItem,
            this.backupDataToolStripMenuItem,
            this.nonCorruptDataToolStripMenuItem});
            resources.ApplyResources(this.toolStripDropDownButtonDataDownloadMethods, "toolStripDropDownButtonDataDownloadMethods");
            this.toolStripDropDownButtonDataDownloadMethods.Name = "toolStripDropDownButtonDataDownloadMethods";
            // 
            // allDataToolStripMenuItem
            // 
            resources.ApplyResources(this.allDataToolStripMenuItem, "allDataToolStripMenuItem");
            this.allDataToolStripMenuItem.Name = "allDataToolStripMenuItem";
            this.allDataToolStripMenuItem.Click += new System.EventHandler(this.AllDataToolStripMenuItem_Click);
            // 
            // lastDataToolStripMenuItem
            // 
            resources.ApplyResources(this.lastDataToolStripMenuItem, "lastDataToolStripMenuItem");
            this.lastDataToolStripMenuItem.Name = "lastDataToolStripMenuItem";
            this.lastDataToolStripMenuItem.Click += new System.EventHandler(this.LastDataToolStripMenuItem_Click);
            // 
            // backupDataToolStripMenuItem
            // 
            resources.ApplyResources(this.backupDataToolStripMenuItem, "backupDataToolStripMenuItem");
            this.backupDataToolStripMenuItem.Name = "backupDataToolStripMenuItem";
            this.backupDataToolStripMenuItem.Click += new System.EventHandler(this.BackupDataToolStripMenuItem_Click);
            // 
            // nonCorruptDataToolStripMenuItem
            // 
            this.nonCorruptDataToolStripMenuItem.Name = "nonCorruptDataToolStripMenuItem";
            resources.ApplyResources(this.nonCorruptDataToolStripMenuItem, "nonCorruptDataToolStripMenuItem");
            this.nonCorruptDataToolStripMenuItem.Click += new System.EventHandler(this.NonCorruptDataToolStripMenuItem_Click);
            // 
            // toolStripButtonCertificate
            // 
            resources.ApplyResources(this.toolStripButtonCertificate, "toolStripButtonCertificate");
            this.toolStripButtonCertificate.Name = "toolStripButtonCertificate";
            this.toolStripButtonCertificate.Click += new System.EventHandler(this.ToolStripButtonCertificate_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripButtonDiagnosticData
            // 
            resources.ApplyResources(this.toolStripButtonDiagnosticData, "toolStripButtonDiagnosticData");
            this.toolStripButtonDiagnosticData.Name = "toolStripButtonDiagnosticData";
            this.toolStripButtonDiagnosticData.Click += new System.EventHandler(this.ToolStripButtonDiagnosticData_Click);
            // 
            // toolStripButtonRealTimeData
            // 
            resources.ApplyResources(this.toolStripButtonRealTimeData, "toolStripButtonRealTimeData");
            this.toolStripButtonRealTimeData.Name = "toolStripButtonRealTimeData";
            this.toolStripButtonRealTimeData.Click += new System.EventHandler(this.ToolStripButtonRealTimeData_Click);
            // 
            // toolStripSeparatorStart
            // 
            this.toolStripSeparatorStart.Name = "toolStripSeparatorStart";
            resources.ApplyResources(this.toolStripSeparatorStart, "toolStripSeparatorStart");
            // 
            // toolStripButtonStartStop
            // 
            resources.ApplyResources(this.toolStripButtonStartStop, "toolStripButtonStartStop");
            this.toolStripButtonStartStop.Name = "toolStripButtonStartStop";
            this.toolStripButtonStartStop.Click += new System.EventHandler(this.ToolStripButtonStartStop_Click);
            // 
            // toolStripButtonProgram
            // 
            resources.ApplyResources(this.toolStripButtonProgram, "toolStripButtonProgram");
            this.toolStripButtonProgram.Name = "toolStripButtonProgram";
            this.toolStripButtonProgram.Click += new System.EventHandler(this.ToolStripButtonProgram_Click);
            // 
            // toolStripButtonQuickProgram
            // 
            resources.ApplyResources(this.toolStripButtonQuickProgram, "toolStripButtonQuickProgram");
            this.toolStripButtonQuickProgram.Name = "toolStripButtonQuickProgram";
            this.toolStripButtonQuickProgram.Click += new System.EventHandler(this.ToolStripButtonQuickProgram_Click);
            // 
            // toolStripButtonUpdateFirmware
            // 
            resources.ApplyResources(this.toolStripButtonUpdateFirmware, "toolStripButtonUpdateFirmware");
            this.toolStripButtonUpdateFirmware.Name = "toolStripButtonUpdateFirmware";
            this.toolStripButtonUpdateFirmware.Click += new System.EventHandler(this.ToolStripButtonUpdateFirmware_Click);
            // 
            // toolStripSeparatorCTD
            // 
            this.toolStripSeparatorCTD.Name = "toolStripSeparatorCTD";
            resources.ApplyResources(this.toolStripSeparatorCTD, "toolStripSeparatorCTD");
            // 
            // toolStripButtonCalibrate
            // 
            resources.ApplyResources(this.toolStripButtonCalibrate, "toolStripButtonCalibrate");
            this.toolStripButtonCalibrate.Name = "toolStripButtonCalibrate";
            this.toolStripButtonCalibrate.Click += new System.EventHandler(this.ToolStripButtonCalibrate_Click);
            // 
            // toolStripButtonCalibrationHistory
            // 
            resources.ApplyResources(this.toolStripButtonCalibrationHistory, "toolStripButtonCalibrationHistory");
            this.toolStripButtonCalibrationHistory.Name = "toolStripButtonCalibrationHistory";
            this.toolStripButtonCalibrationHistory.Click += new System.EventHandler(this.ToolStripButtonCalibrationHistory_Click);
            // 
            // toolStripSeparatorHelp
            // 
            this.toolStripSeparatorHelp.Name = "toolStripSeparatorHelp";
            resources.ApplyResources(this.toolStripSeparatorHelp, "toolStripSeparatorHelp");
            // 
            // toolStripButtonHelp
            // 
            resources.ApplyResources(this.toolStripButtonHelp, "toolStripButtonHelp");
            this.toolStripButtonHelp.Name = "toolStripButtonHelp";
            this.toolStripButtonHelp.Click += new System.EventHandler(this.ToolStripButtonHelp_Click);
            // 
            // timerKeepDxtAlive
            // 
            this.timerKeepDxtAlive.Interval = 8000;
            this.timerKeepDxtAlive.Tick += new System.EventHandler(this.TimerKeepDxtAlive_Tick);
            // 
            // FormDiver
            // 
            this.AcceptButton = this.buttonRefresh;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.groupBoxDiverProperties);
            this.Controls.Add(this.groupBoxActualData);
            this.Controls.Add(this.toolStripDiver);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.groupBoxConfigureDiver);
            this.Controls.Add(this.statusStripDiver);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FormDiver";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDiver_FormClosing);
            this.Load += new System.EventHandler(this.FormDiver_Load);
            this.Shown += new System.EventHandler(this.FormDiver_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormDiver_KeyDown);
            this.groupBoxActualData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewActualData)).EndInit();
            this.panelThreshold.ResumeLayout(false);
            this.panelThreshold.PerformLayout();
            this.panelFastInterval.ResumeLayout(false);
            this.panelFastInterval.PerformLayout();
            this.panelTotalisation.ResumeLayout(false);
            this.panelTotalisation.PerformLayout();
            this.groupBoxDiverProperties.ResumeLayout(false);
            this.groupBoxDiverProperties.PerformLayout();
            this.groupBoxConfigureDiver.ResumeLayout(false);
            this.groupBoxConfigureDiver.PerformLayout();
            this.panelUidUtc.ResumeLayout(false);
            this.panelUidUtc.PerformLayout();
            this.statusStripDiver.ResumeLayout(false);
            this.statusStripDiver.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.toolStripDiver.ResumeLayout(false);
            this.toolStripDiver.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelPressureRangeUnit;
        private System.Windows.Forms.Label labelAltitudeUnit;
        private System.Windows.Forms.Label labelSerialNumberValue;
        private System.Windows.Forms.Label labelPressureRangeValue;
        private DiverOffice.Gui.Controls.NumericTextBox textBoxAltitudeValue;
        private System.Windows.Forms.Label labelAltitude;
        private System.Windows.Forms.Label labelPressureRange;
        private System.Windows.Forms.Label labelBatteryLeft;
        private System.Windows.Forms.Label labelMemoryLeft;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.ComboBox comboBoxSampleRateUnit;
        private System.Windows.Forms.ComboBox comboBoxSampleMethod;
        private DiverOffice.Gui.Controls.NumericTextBox textBoxSampleRateValue;
        private System.Windows.Forms.Label labelSampleRate;
        private System.Windows.Forms.Label labelSampleMethod;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.Label labelSerialNumber;
        private System.Windows.Forms.Label labelLocation;
        private System.Windows.Forms.Label labelFirmwareVersionValue;
        private System.Windows.Forms.Label labelFirmwareVersion;
        private System.Windows.Forms.Label labelConductivityRangeUnit;
        private System.Windows.Forms.Label labelConductivityRangeValue;
        private System.Windows.Forms.Label labelConductivityRange;
        private System.Windows.Forms.ComboBox comboBoxConductivityRange;
        private System.Windows.Forms.ComboBox comboBoxConductivitytype;
        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox groupBoxActualData;
        private System.Windows.Forms.Panel panelThreshold;
        private System.Windows.Forms.Label labelThreshold;
        private DiverOffice.Gui.Controls.NumericTextBox textBoxThresholdValue;
        private System.Windows.Forms.Label labelPercentSign;
        private System.Windows.Forms.Panel panelFastInterval;
        private System.Windows.Forms.ComboBox comboBoxFastSampleRateUnit;
        private DiverOffice.Gui.Controls.NumericTextBox textBoxFastSampleRateValue;
        private System.Windows.Forms.Label labelFastInterval;
        private System.Windows.Forms.Label labelStartTime;
        private System.Windows.Forms.Label labelStopTime;
        private System.Windows.Forms.Label labelStartTimeValue;
        private System.Windows.Forms.Label labelStopTimeValue;
        private System.Windows.Forms.GroupBox groupBoxDiverProperties;
        private System.Windows.Forms.GroupBox groupBoxConfigureDiver;
        private System.Windows.Forms.Label labelConductivityType;
        private System.Windows.Forms.Label labelRecordInterval;
        private System.Windows.Forms.ComboBox comboBoxLocation;
        private System.Windows.Forms.Panel panelTotalisation;
        private DiverOffice.Gui.Controls.NumericTextBox NumericTextBoxTotalisation;
        private System.Windows.Forms.Label labelTotalisation;
        private DiverOffice.Gui.Controls.NumericTextBox NumericTextBoxFlow;
        private System.Windows.Forms.TextBox textBoxFlowUnit;
        private System.Windows.Forms.Timer timerLiveUpdate;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBarData;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.StatusStrip statusStripDiver;
        private System.Windows.Forms.Timer timerKeepDxtAlive;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusWarningImage;
        private WinFormControls.TextProgressBar textProgressBarBatteryLeft;
        private WinFormControls.TextProgressBar textProgressBarSamplesTaken;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.ToolStrip toolStripDiver;
        private System.Windows.Forms.ToolStripButton toolStripButtonHelp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorHelp;
        private System.Windows.Forms.ToolStripButton toolStripButtonCalibrationHistory;
        private System.Windows.Forms.ToolStripButton toolStripButtonCalibrate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorCTD;
        private System.Windows.Forms.ToolStripButton toolStripButtonQuickProgram;
        private System.Windows.Forms.ToolStripButton toolStripButtonProgram;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonStartStop;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorStart;
        private System.Windows.Forms.ToolStripButton toolStripButtonRealTimeData;
        private System.Windows.Forms.ToolStripButton toolStripButtonDiagnosticData;
        private System.Windows.Forms.ToolStripButton toolStripButtonData;
        private System.Windows.Forms.ToolStripButton toolStripButtonSettings;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonDataDownloadMethods;
        private System.Windows.Forms.ToolStripMenuItem allDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lastDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem backupDataToolStripMenuItem;
        private System.Windows.Forms.DataGridView dataGridViewActualData;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvDateTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvParameterName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvParameterValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvParameterUnit;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvSequence;
        private System.Windows.Forms.ToolStripMenuItem nonCorruptDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonCertificate;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdateFirmware;
        private System.Windows.Forms.Panel panelUidUtc;
        private System.Windows.Forms.TextBox textBoxUid;
        private System.Windows.Forms.Label labelUid;
        private System.Windows.Forms.TextBox textBoxUtc;
        private System.Windows.Forms.Label labelUtc;
        private System.Windows.Forms.CheckBox checkBoxProgramUid;
    }
}
