namespace DiverOffice.Gui
{
    partial class FormRealTimeDiverData
    {
        private System.ComponentModel.IContainer components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRealTimeDiverData));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBoxMeasurements = new System.Windows.Forms.GroupBox();
            this.panelDataFromInterfaceCableBaro = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelDataFromSmartInterfaceCable = new System.Windows.Forms.Label();
            this.panelDataFromDxtBaro = new System.Windows.Forms.Panel();
            this.pictureBoxInfo = new System.Windows.Forms.PictureBox();
            this.labelDataFromDxtBaro = new System.Windows.Forms.Label();
            this.decimalTextBoxBarometricPressure = new DiverOffice.Gui.Controls.DecimalTextBox();
            this.decimalTextBoxManualMeasurement = new DiverOffice.Gui.Controls.DecimalTextBox();
            this.buttonSaveManualMeasurement = new System.Windows.Forms.Button();
            this.labelManualMeasurementUnit = new System.Windows.Forms.Label();
            this.labelManualMeasurement = new System.Windows.Forms.Label();
            this.labelBarometricPressure = new System.Windows.Forms.Label();
            this.labelManualMeasurementRef = new System.Windows.Forms.Label();
            this.comboBoxBarometricPressureUnit = new System.Windows.Forms.ComboBox();
            this.labelMonPointName = new System.Windows.Forms.Label();
            this.labelMonPoint = new System.Windows.Forms.Label();
            this.groupBoxVerification = new System.Windows.Forms.GroupBox();
            this.textBoxVerification = new System.Windows.Forms.TextBox();
            this.labelVerficationUnit = new System.Windows.Forms.Label();
            this.labelVerification = new System.Windows.Forms.Label();
            this.labelVerificationRef = new System.Windows.Forms.Label();
            this.groupBoxCableLength = new System.Windows.Forms.GroupBox();
            this.radioButtonCalculatedCableLength = new System.Windows.Forms.RadioButton();
            this.decimalTextBoxCalculatedCableLength = new DiverOffice.Gui.Controls.DecimalTextBox();
            this.radioButtonUserDefinedCableLength = new System.Windows.Forms.RadioButton();
            this.decimalTextBoxCableLength = new DiverOffice.Gui.Controls.DecimalTextBox();
            this.buttonRecalculateCableLength = new System.Windows.Forms.Button();
            this.labelCalculatedCableLengthUnit = new System.Windows.Forms.Label();
            this.labelCalculatedCableLength = new System.Windows.Forms.Label();
            this.labelUserDefinedCableLengthUnit = new System.Windows.Forms.Label();
            this.labelUserDefinedCableLength = new System.Windows.Forms.Label();
            this.groupBoxDiver = new System.Windows.Forms.GroupBox();
            this.buttonRefreshDiverPressure = new System.Windows.Forms.Button();
            this.labelSampleInterval = new System.Windows.Forms.Label();
            this.decimalTextBoxDiverPressure = new DiverOffice.Gui.Controls.DecimalTextBox();
            this.comboBoxSampleIntervalUnit = new System.Windows.Forms.ComboBox();
            this.numericTextBoxSampleInterval = new DiverOffice.Gui.Controls.NumericTextBox();
            this.labelDiverPressureUnit = new System.Windows.Forms.Label();
            this.labelDiverPressure = new System.Windows.Forms.Label();
            this.groupBoxWaterLevelType = new System.Windows.Forms.GroupBox();
            this.pictureBoxWaterLevelType = new System.Windows.Forms.PictureBox();
            this.comboBoxWaterLevelType = new System.Windows.Forms.ComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonResetZoom = new System.Windows.Forms.Button();
            this.chartRealTimeData = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.toolStripButtons = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonStartStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonExcel = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
            this.timerRealTimeDataLoggingInterval = new System.Windows.Forms.Timer(this.components);
            this.imageListWaterLevelType = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStripGraph = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.resetZoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemCopyGraphToClipboard = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCopyDataToClipboard = new System.Windows.Forms.ToolStripMenuItem();
            this.timerKeepDxtAlive = new System.Windows.Forms.Timer(this.components);
            this.statusStripDxt = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusDxtImage = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripDxtProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusDxtLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.groupBoxMeasurements.SuspendLayout();
            this.panelDataFromInterfaceCableBaro.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelDataFromDxtBaro.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).BeginInit();
            this.groupBoxVerification.SuspendLayout();
            this.groupBoxCableLength.SuspendLayout();
            this.groupBoxDiver.SuspendLayout();
            this.groupBoxWaterLevelType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWaterLevelType)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartRealTimeData)).BeginInit();
            this.toolStripButtons.SuspendLayout();
            this.contextMenuStripGraph.SuspendLayout();
            this.statusStripDxt.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.ButtonNext_Click);
            // 
            // buttonBack
            // 
            resources.ApplyResources(this.buttonBack, "buttonBack");
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.ButtonBack_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBoxMeasurements);
            this.panel1.Controls.Add(this.labelMonPointName);
            this.panel1.Controls.Add(this.labelMonPoint);
            this.panel1.Controls.Add(this.groupBoxVerification);
            this.panel1.Controls.Add(this.groupBoxCableLength);
            this.panel1.Controls.Add(this.groupBoxDiver);
            this.panel1.Controls.Add(this.groupBoxWaterLevelType);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // groupBoxMeasurements
            // 
            this.groupBoxMeasurements.Controls.Add(this.panelDataFromInterfaceCableBaro);
            this.groupBoxMeasurements.Controls.Add(this.panelDataFromDxtBaro);
            this.groupBoxMeasurements.Controls.Add(this.decimalTextBoxBarometricPressure);
            this.groupBoxMeasurements.Controls.Add(this.decimalTextBoxManualMeasurement);
            this.groupBoxMeasurements.Controls.Add(this.buttonSaveManualMeasurement);
            this.groupBoxMeasurements.Controls.Add(this.labelManualMeasurementUnit);
            this.groupBoxMeasurements.Controls.Add(this.labelManualMeasurement);
            this.groupBoxMeasurements.Controls.Add(this.labelBarometricPressure);
            this.groupBoxMeasurements.Controls.Add(this.labelManualMeasurementRef);
            this.groupBoxMeasurements.Controls.Add(this.comboBoxBarometricPressureUnit);
            resources.ApplyResources(this.groupBoxMeasurements, "groupBoxMeasurements");
            this.groupBoxMeasurements.Name = "groupBoxMeasurements";
            this.groupBoxMeasurements.TabStop = false;
            // 
            // panelDataFromInterfaceCableBaro
            // 
            this.panelDataFromInterfaceCableBaro.Controls.Add(this.pictureBox1);
            this.panelDataFromInterfaceCableBaro.Controls.Add(this.labelDataFromSmartInterfaceCable);
            resources.ApplyResources(this.panelDataFromInterfaceCableBaro, "panelDataFromInterfaceCableBaro");
            this.panelDataFromInterfaceCableBaro.Name = "panelDataFromInterfaceCableBaro";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // labelDataFromSmartInterfaceCable
            // 
            resources.ApplyResources(this.labelDataFromSmartInterfaceCable, "labelDataFromSmartInterfaceCable");
            this.labelDataFromSmartInterfaceCable.Name = "labelDataFromSmartInterfaceCable";
            // 
            // panelDataFromDxtBaro
            // 
            this.panelDataFromDxtBaro.Controls.Add(this.pictureBoxInfo);
            this.panelDataFromDxtBaro.Controls.Add(this.labelDataFromDxtBaro);
            resources.ApplyResources(this.panelDataFromDxtBaro, "panelDataFromDxtBaro");
            this.panelDataFromDxtBaro.Name = "panelDataFromDxtBaro";
            // 
            // pictureBoxInfo
            // 
            resources.ApplyResources(this.pictureBoxInfo, "pictureBoxInfo");
            this.pictureBoxInfo.Name = "pictureBoxInfo";
            this.pictureBoxInfo.TabStop = false;
            // 
            // labelDataFromDxtBaro
            // 
            resources.ApplyResources(this.labelDataFromDxtBaro, "labelDataFromDxtBaro");
            this.labelDataFromDxtBaro.Name = "labelDataFromDxtBaro";
            // 
            // decimalTextBoxBarometricPressure
            // 
            this.decimalTextBoxBarometricPressure.AllowDecimal = true;
            this.decimalTextBoxBarometricPressure.AllowNegative = false;
            this.decimalTextBoxBarometricPressure.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.decimalTextBoxBarometricPressure.CheckPrecision = false;
            this.decimalTextBoxBarometricPressure.DecimalPrecision = 8;
            this.decimalTextBoxBarometricPressure.DecimalScaleOnFocus = 2;
            this.decimalTextBoxBarometricPressure.DecimalScaleOnLostFocus = 2;
            this.decimalTextBoxBarometricPressure.DecimalValue = null;
            resources.ApplyResources(this.decimalTextBoxBarometricPressure, "decimalTextBoxBarometricPressure");
            this.decimalTextBoxBarometricPressure.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.decimalTextBoxBarometricPressure.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this.decimalTextBoxBarometricPressure.Name = "decimalTextBoxBarometricPressure";
            this.decimalTextBoxBarometricPressure.DecimalValueChanged += new System.EventHandler(this.DecimalTextBoxBarometricPressure_DecimalValueChanged);
            // 
            // decimalTextBoxManualMeasurement
            // 
            this.decimalTextBoxManualMeasurement.AllowDecimal = true;
            this.decimalTextBoxManualMeasurement.AllowNegative = false;
            this.decimalTextBoxManualMeasurement.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.decimalTextBoxManualMeasurement.CheckPrecision = false;
            this.decimalTextBoxManualMeasurement.DecimalPrecision = 8;
            this.decimalTextBoxManualMeasurement.DecimalScaleOnFocus = 2;
            this.decimalTextBoxManualMeasurement.DecimalScaleOnLostFocus = 2;
            this.decimalTextBoxManualMeasurement.DecimalValue = null;
            resources.ApplyResources(this.decimalTextBoxManualMeasurement, "decimalTextBoxManualMeasurement");
            this.decimalTextBoxManualMeasurement.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.decimalTextBoxManualMeasurement.Minimum = new decimal(new int[] { 1000000, 0, 0, -2147483648 });
            this.decimalTextBoxManualMeasurement.Name = "decimalTextBoxManualMeasurement";
            this.decimalTextBoxManualMeasurement.DecimalValueChanged += new System.EventHandler(this.DecimalTextBoxManualMeasurement_DecimalValueChanged);
            // 
            // buttonSaveManualMeasurement
            // 
            resources.ApplyResources(this.buttonSaveManualMeasurement, "buttonSaveManualMeasurement");
            this.buttonSaveManualMeasurement.Name = "buttonSaveManualMeasurement";
            this.buttonSaveManualMeasurement.UseVisualStyleBackColor = true;
            this.buttonSaveManualMeasurement.Click += new System.EventHandler(this.ButtonSaveManualMeasurement_Click);
            // 
            // labelManualMeasurementUnit
            // 
            resources.ApplyResources(this.labelManualMeasurementUnit, "labelManualMeasurementUnit");
            this.labelManualMeasurementUnit.Name = "labelManualMeasurementUnit";
            // 
            // labelManualMeasurement
            // 
            resources.ApplyResources(this.labelManualMeasurement, "labelManualMeasurement");
            this.labelManualMeasurement.Name = "labelManualMeasurement";
            // 
            // labelBarometricPressure
            // 
            resources.ApplyResources(this.labelBarometricPressure, "labelBarometricPressure");
            this.labelBarometricPressure.Name = "labelBarometricPressure";
            // 
            // labelManualMeasurementRef
            // 
            resources.ApplyResources(this.labelManualMeasurementRef, "labelManualMeasurementRef");
            this.labelManualMeasurementRef.Name = "labelManualMeasurementRef";
            // 
            // comboBoxBarometricPressureUnit
            // 
            this.comboBoxBarometricPressureUnit.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxBarometricPressureUnit, "comboBoxBarometricPressureUnit");
            this.comboBoxBarometricPressureUnit.Name = "comboBoxBarometricPressureUnit";
            this.comboBoxBarometricPressureUnit.SelectedIndexChanged += new System.EventHandler(this.ComboBoxBarometricPressureUnit_SelectedIndexChanged);
            // 
            // labelMonPointName
            // 
            resources.ApplyResources(this.labelMonPointName, "labelMonPointName");
            this.labelMonPointName.Name = "labelMonPointName";
            // 
            // labelMonPoint
            // 
            resources.ApplyResources(this.labelMonPoint, "labelMonPoint");
            this.labelMonPoint.Name = "labelMonPoint";
            // 
            // groupBoxVerification
            // 
            this.groupBoxVerification.Controls.Add(this.textBoxVerification);
            this.groupBoxVerification.Controls.Add(this.labelVerficationUnit);
            this.groupBoxVerification.Controls.Add(this.labelVerification);
            this.groupBoxVerification.Controls.Add(this.labelVerificationRef);
            resources.ApplyResources(this.groupBoxVerification, "groupBoxVerification");
            this.groupBoxVerification.Name = "groupBoxVerification";
            this.groupBoxVerification.TabStop = false;
            // 
            // textBoxVerification
            // 
            resources.ApplyResources(this.textBoxVerification, "textBoxVerification");
            this.textBoxVerification.Name = "textBoxVerification";
            // 
            // labelVerficationUnit
            // 
            resources.ApplyResources(this.labelVerficationUnit, "labelVerficationUnit");
            this.labelVerficationUnit.Name = "labelVerficationUnit";
            // 
            // labelVerification
            // 
            resources.ApplyResources(this.labelVerification, "labelVerification");
            this.labelVerification.Name = "labelVerification";
            // 
            // labelVerificationRef
            // 
            resources.ApplyResources(this.labelVerificationRef, "labelVerificationRef");
            this.labelVerificationRef.Name = "labelVerificationRef";
            // 
            // groupBoxCableLength
            // 
            this.groupBoxCableLength.Controls.Add(this.radioButtonCalculatedCableLength);
            this.groupBoxCableLength.Controls.Add(this.decimalTextBoxCalculatedCableLength);
            this.groupBoxCableLength.Controls.Add(this.radioButtonUserDefinedCableLength);
            this.groupBoxCableLength.Controls.Add(this.decimalTextBoxCableLength);
            this.groupBoxCableLength.Controls.Add(this.buttonRecalculateCableLength);
            this.groupBoxCableLength.Controls.Add(this.labelCalculatedCableLengthUnit);
            this.groupBoxCableLength.Controls.Add(this.labelCalculatedCableLength);
            this.groupBoxCableLength.Controls.Add(this.labelUserDefinedCableLengthUnit);
            this.groupBoxCableLength.Controls.Add(this.labelUserDefinedCableLength);
            resources.ApplyResources(this.groupBoxCableLength, "groupBoxCableLength");
            this.groupBoxCableLength.Name = "groupBoxCableLength";
            this.groupBoxCableLength.TabStop = false;
            // 
            // radioButtonCalculatedCableLength
            // 
            resources.ApplyResources(this.radioButtonCalculatedCableLength, "radioButtonCalculatedCableLength");
            this.radioButtonCalculatedCableLength.Name = "radioButtonCalculatedCableLength";
            this.radioButtonCalculatedCableLength.UseVisualStyleBackColor = true;
            this.radioButtonCalculatedCableLength.CheckedChanged += new System.EventHandler(this.RadioButtonCalculatedCableLength_CheckedChanged);
            // 
            // decimalTextBoxCalculatedCableLength
            // 
            this.decimalTextBoxCalculatedCableLength.AllowDecimal = true;
            this.decimalTextBoxCalculatedCableLength.AllowNegative = false;
            this.decimalTextBoxCalculatedCableLength.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.decimalTextBoxCalculatedCableLength.CheckPrecision = false;
            this.decimalTextBoxCalculatedCableLength.DecimalPrecision = 8;
            this.decimalTextBoxCalculatedCableLength.DecimalScaleOnFocus = 2;
            this.decimalTextBoxCalculatedCableLength.DecimalScaleOnLostFocus = 2;
            this.decimalTextBoxCalculatedCableLength.DecimalValue = null;
            resources.ApplyResources(this.decimalTextBoxCalculatedCableLength, "decimalTextBoxCalculatedCableLength");
            this.decimalTextBoxCalculatedCableLength.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.decimalTextBoxCalculatedCableLength.Minimum = new decimal(new int[] { 1000000, 0, 0, -2147483648 });
            this.decimalTextBoxCalculatedCableLength.Name = "decimalTextBoxCalculatedCableLength";
            this.decimalTextBoxCalculatedCableLength.DecimalValueChanged += new System.EventHandler(this.DecimalTextBoxCalculatedCableLength_DecimalValueChanged);
            // 
            // radioButtonUserDefinedCableLength
            // 
            resources.ApplyResources(this.radioButtonUserDefinedCableLength, "radioButtonUserDefinedCableLength");
            this.radioButtonUserDefinedCableLength.Checked = true;
            this.radioButtonUserDefinedCableLength.Name = "radioButtonUserDefinedCableLength";
            this.radioButtonUserDefinedCableLength.TabStop = true;
            this.radioButtonUserDefinedCableLength.UseVisualStyleBackColor = true;
            this.radioButtonUserDefinedCableLength.CheckedChanged += new System.EventHandler(this.RadioButtonUserDefinedCableLength_CheckedChanged);
            // 
            // decimalTextBoxCableLength
            // 
            this.decimalTextBoxCableLength.AllowDecimal = true;
            this.decimalTextBoxCableLength.AllowNegative = false;
            this.decimalTextBoxCableLength.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.decimalTextBoxCableLength.CheckPrecision = false;
            this.decimalTextBoxCableLength.DecimalPrecision = 8;
            this.decimalTextBoxCableLength.DecimalScaleOnFocus = 2;
            this.decimalTextBoxCableLength.DecimalScaleOnLostFocus = 2;
            this.decimalTextBoxCableLength.DecimalValue = null;
            resources.ApplyResources(this.decimalTextBoxCableLength, "decimalTextBoxCableLength");
            this.decimalTextBoxCableLength.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.decimalTextBoxCableLength.Minimum = new decimal(new int[] { 1000000, 0, 0, -2147483648 });
            this.decimalTextBoxCableLength.Name = "decimalTextBoxCableLength";
            this.decimalTextBoxCableLength.DecimalValueChanged += new System.EventHandler(this.DecimalTextBoxCableLength_DecimalValueChanged);
            // 
            // buttonRecalculateCableLength
            // 
            resources.ApplyResources(this.buttonRecalculateCableLength, "buttonRecalculateCableLength");
            this.buttonRecalculateCableLength.Name = "buttonRecalculateCableLength";
            this.buttonRecalculateCableLength.UseVisualStyleBackColor = true;
            this.buttonRecalculateCableLength.Click += new System.EventHandler(this.ButtonRecalculateCableLength_Click);
            // 
            // labelCalculatedCableLengthUnit
            // 
            resources.ApplyResources(this.labelCalculatedCableLengthUnit, "labelCalculatedCableLengthUnit");
            this.labelCalculatedCableLengthUnit.Name = "labelCalculatedCableLengthUnit";
            // 
            // labelCalculatedCableLength
            // 
            resources.ApplyResources(this.labelCalculatedCableLength, "labelCalculatedCableLength");
            this.labelCalculatedCableLength.Name = "labelCalculatedCableLength";
            // 
            // labelUserDefinedCableLengthUnit
            // 
            resources.ApplyResources(this.labelUserDefinedCableLengthUnit, "labelUserDefinedCableLengthUnit");
            this.labelUserDefinedCableLengthUnit.Name = "labelUserDefinedCableLengthUnit";
            // 
            // labelUserDefinedCableLength
            // 
            resources.ApplyResources(this.labelUserDefinedCableLength, "labelUserDefinedCableLength");
            this.labelUserDefinedCableLength.Name = "labelUserDefinedCableLength";
            // 
            // groupBoxDiver
            // 
            this.groupBoxDiver.Controls.Add(this.buttonRefreshDiverPressure);
            this.groupBoxDiver.Controls.Add(this.labelSampleInterval);
            this.groupBoxDiver.Controls.Add(this.decimalTextBoxDiverPressure);
            this.groupBoxDiver.Controls.Add(this.comboBoxSampleIntervalUnit);
            this.groupBoxDiver.Controls.Add(this.numericTextBoxSampleInterval);
            this.groupBoxDiver.Controls.Add(this.labelDiverPressureUnit);
            this.groupBoxDiver.Controls.Add(this.labelDiverPressure);
            resources.ApplyResources(this.groupBoxDiver, "groupBoxDiver");
            this.groupBoxDiver.Name = "groupBoxDiver";
            this.groupBoxDiver.TabStop = false;
            // 
            // buttonRefreshDiverPressure
            // 
            resources.ApplyResources(this.buttonRefreshDiverPressure, "buttonRefreshDiverPressure");
            this.buttonRefreshDiverPressure.Name = "buttonRefreshDiverPressure";
            this.buttonRefreshDiverPressure.UseVisualStyleBackColor = true;
            this.buttonRefreshDiverPressure.Click += new System.EventHandler(this.ButtonRefreshDiverPressure_Click);
            // 
            // labelSampleInterval
            // 
            resources.ApplyResources(this.labelSampleInterval, "labelSampleInterval");
            this.labelSampleInterval.Name = "labelSampleInterval";
            // 
            // decimalTextBoxDiverPressure
            // 
            this.decimalTextBoxDiverPressure.AllowDecimal = true;
            this.decimalTextBoxDiverPressure.AllowNegative = false;
            this.decimalTextBoxDiverPressure.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.decimalTextBoxDiverPressure.CheckPrecision = false;
            this.decimalTextBoxDiverPressure.DecimalPrecision = 8;
            this.decimalTextBoxDiverPressure.DecimalScaleOnFocus = 2;
            this.decimalTextBoxDiverPressure.DecimalScaleOnLostFocus = 2;
            this.decimalTextBoxDiverPressure.DecimalValue = null;
            resources.ApplyResources(this.decimalTextBoxDiverPressure, "decimalTextBoxDiverPressure");
            this.decimalTextBoxDiverPressure.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.decimalTextBoxDiverPressure.Minimum = new decimal(new int[] { 1000000, 0, 0, -2147483648 });
            this.decimalTextBoxDiverPressure.Name = "decimalTextBoxDiverPressure";
            // 
            // comboBoxSampleIntervalUnit
            // 
            this.comboBoxSampleIntervalUnit.FormattingEnabled = true;
            this.comboBoxSampleIntervalUnit.Items.AddRange(new object[] {
            resources.GetString("comboBoxSampleIntervalUnit.Items"),
            resources.GetString("comboBoxSampleIntervalUnit.Items1"),
            resources.GetString("comboBoxSampleIntervalUnit.Items2")});
            resources.ApplyResources(this.comboBoxSampleIntervalUnit, "comboBoxSampleIntervalUnit");
            this.comboBoxSampleIntervalUnit.Name = "comboBoxSampleIntervalUnit";
            this.comboBoxSampleIntervalUnit.SelectedIndexChanged += new System.EventHandler(this.ComboBoxSampleIntervalUnit_SelectedIndexChanged);
            // 
            // numericTextBoxSampleInterval
            // 
            this.numericTextBoxSampleInterval.AllowDecimal = true;
            this.numericTextBoxSampleInterval.AllowNegative = false;
            this.numericTextBoxSampleInterval.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.numericTextBoxSampleInterval.CheckPrecision = false;
            resources.ApplyResources(this.numericTextBoxSampleInterval, "numericTextBoxSampleInterval");
            this.numericTextBoxSampleInterval.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.numericTextBoxSampleInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericTextBoxSampleInterval.Name = "numericTextBoxSampleInterval";
            this.numericTextBoxSampleInterval.NumericPrecision = 8;
            this.numericTextBoxSampleInterval.NumericScaleOnFocus = 2;
            this.numericTextBoxSampleInterval.NumericScaleOnLostFocus = 2;
            this.numericTextBoxSampleInterval.NumericValue = null;
            this.numericTextBoxSampleInterval.NumericValueChanged += new System.EventHandler(this.NumericTextBoxSampleInterval_NumericValueChanged);
            // 
            // labelDiverPressureUnit
            // 
            resources.ApplyResources(this.labelDiverPressureUnit, "labelDiverPressureUnit");
            this.labelDiverPressureUnit.Name = "labelDiverPressureUnit";
            // 
            // labelDiverPressure
            // 
            resources.ApplyResources(this.labelDiverPressure, "labelDiverPressure");
            this.labelDiverPressure.Name = "labelDiverPressure";
            // 
            // groupBoxWaterLevelType
            // 
            this.groupBoxWaterLevelType.Controls.Add(this.pictureBoxWaterLevelType);
            this.groupBoxWaterLevelType.Controls.Add(this.comboBoxWaterLevelType);
            resources.ApplyResources(this.groupBoxWaterLevelType, "groupBoxWaterLevelType");
            this.groupBoxWaterLevelType.Name = "groupBoxWaterLevelType";
            this.groupBoxWaterLevelType.TabStop = false;
            // 
            // pictureBoxWaterLevelType
            // 
            resources.ApplyResources(this.pictureBoxWaterLevelType, "pictureBoxWaterLevelType");
            this.pictureBoxWaterLevelType.Name = "pictureBoxWaterLevelType";
            this.pictureBoxWaterLevelType.TabStop = false;
            // 
            // comboBoxWaterLevelType
            // 
            resources.ApplyResources(this.comboBoxWaterLevelType, "comboBoxWaterLevelType");
            this.comboBoxWaterLevelType.FormattingEnabled = true;
            this.comboBoxWaterLevelType.Items.AddRange(new object[] {
            resources.GetString("comboBoxWaterLevelType.Items")});
            this.comboBoxWaterLevelType.Name = "comboBoxWaterLevelType";
            this.comboBoxWaterLevelType.SelectedIndexChanged += new System.EventHandler(this.ComboBoxWaterLevelType_SelectedIndexChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonResetZoom);
            this.panel2.Controls.Add(this.chartRealTimeData);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // buttonResetZoom
            // 
            resources.ApplyResources(this.buttonResetZoom, "buttonResetZoom");
            this.buttonResetZoom.Name = "buttonResetZoom";
            this.buttonResetZoom.UseVisualStyleBackColor = true;
            this.buttonResetZoom.Click += new System.EventHandler(this.ButtonResetZoom_Click);
            // 
            // chartRealTimeData
            // 
            chartArea1.Name = "ChartArea1";
            this.chartRealTimeData.ChartAreas.Add(chartArea1);
            resources.ApplyResources(this.chartRealTimeData, "chartRealTimeData");
            legend1.Name = "Legend1";
            this.chartRealTimeData.Legends.Add(legend1);
            this.chartRealTimeData.Name = "chartRealTimeData";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chartRealTimeData.Series.Add(series1);
            this.chartRealTimeData.AxisViewChanged += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ViewEventArgs>(this.ChartRealTimeData_AxisViewChanged);
            this.chartRealTimeData.CustomizeLegend += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.CustomizeLegendEventArgs>(this.ChartRealTimeData_CustomizeLegend);
            this.chartRealTimeData.DoubleClick += new System.EventHandler(this.ChartRealTimeData_DoubleClick);
            this.chartRealTimeData.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ChartRealTimeData_MouseDown);
            // 
            // toolStripButtons
            // 
            this.toolStripButtons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonStartStop,
            this.toolStripButtonExcel,
            this.toolStripButtonHelp});
            resources.ApplyResources(this.toolStripButtons, "toolStripButtons");
            this.toolStripButtons.Name = "toolStripButtons";
            // 
            // toolStripButtonStartStop
            // 
            resources.ApplyResources(this.toolStripButtonStartStop, "toolStripButtonStartStop");
            this.toolStripButtonStartStop.Name = "toolStripButtonStartStop";
            this.toolStripButtonStartStop.Click += new System.EventHandler(this.ToolStripButtonStartStop_Click);
            // 
            // toolStripButtonExcel
            // 
            resources.ApplyResources(this.toolStripButtonExcel, "toolStripButtonExcel");
            this.toolStripButtonExcel.Name = "toolStripButtonExcel";
            this.toolStripButtonExcel.Click += new System.EventHandler(this.ToolStripButtonExcel_Click);
            // 
            // toolStripButtonHelp
            // 
            resources.ApplyResources(this.toolStripButtonHelp, "toolStripButtonHelp");
            this.toolStripButtonHelp.Name = "toolStripButtonHelp";
            this.toolStripButtonHelp.Click += new System.EventHandler(this.ToolStripButtonHelp_Click);
            // 
            // timerRealTimeDataLoggingInterval
            // 
            this.timerRealTimeDataLoggingInterval.Tick += new System.EventHandler(this.TimerRealTimeDataLoggingInterval_Tick);
            // 
            // imageListWaterLevelType
            // 
            this.imageListWaterLevelType.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListWaterLevelType.ImageStream")));
            this.imageListWaterLevelType.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListWaterLevelType.Images.SetKeyName(0, "DepthToWater.png");
            this.imageListWaterLevelType.Images.SetKeyName(1, "WaterAboveDiver.png");
            // 
            // contextMenuStripGraph
            // 
            this.contextMenuStripGraph.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetZoomToolStripMenuItem,
            this.toolStripSeparator1,
            this.toolStripMenuItemCopyGraphToClipboard,
            this.toolStripMenuItemCopyDataToClipboard});
            this.contextMenuStripGraph.Name = "contextMenuStripGraph";
            resources.ApplyResources(this.contextMenuStripGraph, "contextMenuStripGraph");
            // 
            // resetZoomToolStripMenuItem
            // 
            resources.ApplyResources(this.resetZoomToolStripMenuItem, "resetZoomToolStripMenuItem");
            this.resetZoomToolStripMenuItem.Name = "resetZoomToolStripMenuItem";
            this.resetZoomToolStripMenuItem.Click += new System.EventHandler(this.ResetZoomToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripMenuItemCopyGraphToClipboard
            // 
            resources.ApplyResources(this.toolStripMenuItemCopyGraphToClipboard, "toolStripMenuItemCopyGraphToClipboard");
            this.toolStripMenuItemCopyGraphToClipboard.Name = "toolStripMenuItemCopyGraphToClipboard";
            this.toolStripMenuItemCopyGraphToClipboard.Click += new System.EventHandler(this.ToolStripMenuItemClipboard_Click);
            // 
            // toolStripMenuItemCopyDataToClipboard
            // 
            resources.ApplyResources(this.toolStripMenuItemCopyDataToClipboard, "toolStripMenuItemCopyDataToClipboard");
            this.toolStripMenuItemCopyDataToClipboard.Name = "toolStripMenuItemCopyDataToClipboard";
            this.toolStripMenuItemCopyDataToClipboard.Click += new System.EventHandler(this.ToolStripMenuItemCopyDataToClipboard_Click);
            // 
            // timerKeepDxtAlive
            // 
            this.timerKeepDxtAlive.Interval = 5000;
            this.timerKeepDxtAlive.Tick += new System.EventHandler(this.TimerKeepDxtAlive_Tick);
            // 
            // statusStripDxt
            // 
            this.statusStripDxt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusDxtImage,
            this.toolStripDxtProgressBar,
            this.toolStripStatusDxtLabel});
            resources.ApplyResources(this.statusStripDxt, "statusStripDxt");
            this.statusStripDxt.Name = "statusStripDxt";
            this.statusStripDxt.SizingGrip = false;
            // 
            // toolStripStatusDxtImage
            // 
            resources.ApplyResources(this.toolStripStatusDxtImage, "toolStripStatusDxtImage");
            this.toolStripStatusDxtImage.Name = "toolStripStatusDxtImage";
            // 
            // toolStripDxtProgressBar
            // 
            this.toolStripDxtProgressBar.Name = "toolStripDxtProgressBar";
            resources.ApplyResources(this.toolStripDxtProgressBar, "toolStripDxtProgressBar");
            // 
            // toolStripStatusDxtLabel
            // 
            this.toolStripStatusDxtLabel.Name = "toolStripStatusDxtLabel";
            resources.ApplyResources(this.toolStripStatusDxtLabel, "toolStripStatusDxtLabel");
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonClose);
            this.panelButtons.Controls.Add(this.buttonBack);
            this.panelButtons.Controls.Add(this.buttonNext);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // FormRealTimeDiverData
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.toolStripButtons);
            this.Controls.Add(this.statusStripDxt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRealTimeDiverData";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormRealTimeDiverData_FormClosing);
            this.Shown += new System.EventHandler(this.FormRealTimeDiverData_Shown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBoxMeasurements.ResumeLayout(false);
            this.groupBoxMeasurements.PerformLayout();
            this.panelDataFromInterfaceCableBaro.ResumeLayout(false);
            this.panelDataFromInterfaceCableBaro.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelDataFromDxtBaro.ResumeLayout(false);
            this.panelDataFromDxtBaro.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).EndInit();
            this.groupBoxVerification.ResumeLayout(false);
            this.groupBoxVerification.PerformLayout();
            this.groupBoxCableLength.ResumeLayout(false);
            this.groupBoxCableLength.PerformLayout();
            this.groupBoxDiver.ResumeLayout(false);
            this.groupBoxDiver.PerformLayout();
            this.groupBoxWaterLevelType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWaterLevelType)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartRealTimeData)).EndInit();
            this.toolStripButtons.ResumeLayout(false);
            this.toolStripButtons.PerformLayout();
            this.contextMenuStripGraph.ResumeLayout(false);
            this.statusStripDxt.ResumeLayout(false);
            this.statusStripDxt.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonBack;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton radioButtonUserDefinedCableLength;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartRealTimeData;
        private System.Windows.Forms.ToolStrip toolStripButtons;
        private System.Windows.Forms.ToolStripButton toolStripButtonStartStop;
        private System.Windows.Forms.ToolStripButton toolStripButtonExcel;
        private System.Windows.Forms.ToolStripButton toolStripButtonHelp;
        private System.Windows.Forms.Timer timerRealTimeDataLoggingInterval;
        private System.Windows.Forms.ImageList imageListWaterLevelType;
        private System.Windows.Forms.GroupBox groupBoxWaterLevelType;
        private System.Windows.Forms.ComboBox comboBoxWaterLevelType;
        private System.Windows.Forms.GroupBox groupBoxDiver;
        private System.Windows.Forms.Label labelDiverPressureUnit;
        private System.Windows.Forms.Label labelDiverPressure;
        private System.Windows.Forms.GroupBox groupBoxMeasurements;
        private DiverOffice.Gui.Controls.DecimalTextBox decimalTextBoxBarometricPressure;
        private DiverOffice.Gui.Controls.DecimalTextBox decimalTextBoxManualMeasurement;
        private System.Windows.Forms.Button buttonSaveManualMeasurement;
        private System.Windows.Forms.Label labelManualMeasurementUnit;
        private System.Windows.Forms.Label labelManualMeasurement;
        private System.Windows.Forms.Label labelBarometricPressure;
        private System.Windows.Forms.Label labelManualMeasurementRef;
        private System.Windows.Forms.ComboBox comboBoxBarometricPressureUnit;
        private System.Windows.Forms.GroupBox groupBoxVerification;
        private System.Windows.Forms.Label labelVerficationUnit;
        private System.Windows.Forms.Label labelVerification;
        private System.Windows.Forms.Label labelVerificationRef;
        private System.Windows.Forms.GroupBox groupBoxCableLength;
        private System.Windows.Forms.RadioButton radioButtonCalculatedCableLength;
        private DiverOffice.Gui.Controls.DecimalTextBox decimalTextBoxCalculatedCableLength;
        private DiverOffice.Gui.Controls.DecimalTextBox decimalTextBoxCableLength;
        private System.Windows.Forms.Button buttonRecalculateCableLength;
        private System.Windows.Forms.Label labelCalculatedCableLengthUnit;
        private System.Windows.Forms.Label labelCalculatedCableLength;
        private System.Windows.Forms.Label labelUserDefinedCableLengthUnit;
        private System.Windows.Forms.Label labelUserDefinedCableLength;
        private System.Windows.Forms.Label labelSampleInterval;
        private DiverOffice.Gui.Controls.DecimalTextBox decimalTextBoxDiverPressure;
        private System.Windows.Forms.ComboBox comboBoxSampleIntervalUnit;
        private DiverOffice.Gui.Controls.NumericTextBox numericTextBoxSampleInterval;
        private System.Windows.Forms.Label labelMonPointName;
        private System.Windows.Forms.PictureBox pictureBoxWaterLevelType;
        private System.Windows.Forms.Button buttonRefreshDiverPressure;
        private System.Windows.Forms.TextBox textBoxVerification;
        private System.Windows.Forms.Label labelMonPoint;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripGraph;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopyGraphToClipboard;
        private System.Windows.Forms.Button buttonResetZoom;
        private System.Windows.Forms.ToolStripMenuItem resetZoomToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopyDataToClipboard;
        private System.Windows.Forms.Timer timerKeepDxtAlive;
        private System.Windows.Forms.Panel panelDataFromDxtBaro;
        private System.Windows.Forms.PictureBox pictureBoxInfo;
        private System.Windows.Forms.Label labelDataFromDxtBaro;
        private System.Windows.Forms.StatusStrip statusStripDxt;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusDxtLabel;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusDxtImage;
        private System.Windows.Forms.ToolStripProgressBar toolStripDxtProgressBar;
        private System.Windows.Forms.Panel panelDataFromInterfaceCableBaro;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labelDataFromSmartInterfaceCable;
    }
}
