namespace DiverOffice.Gui
{
    partial class FormImportManualMeasurement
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormImportManualMeasurement));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonFinish = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusWarningImage = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelStep2 = new System.Windows.Forms.Panel();
            this.textBoxTitle2 = new System.Windows.Forms.TextBox();
            this.groupBoxStep2 = new System.Windows.Forms.GroupBox();
            this.checkBoxAddMonitoringPoint = new System.Windows.Forms.CheckBox();
            this.labelFormatUnit = new System.Windows.Forms.Label();
            this.labelSource = new System.Windows.Forms.Label();
            this.labelDestination = new System.Windows.Forms.Label();
            this.comboBoxDateFormat = new System.Windows.Forms.ComboBox();
            this.comboBoxMonPointSource = new System.Windows.Forms.ComboBox();
            this.labelValueTemperature = new System.Windows.Forms.Label();
            this.comboBoxLengthUnitSource = new System.Windows.Forms.ComboBox();
            this.comboBoxMeasurementValueSource = new System.Windows.Forms.ComboBox();
            this.comboBoxTimeStamp = new System.Windows.Forms.ComboBox();
            this.labelValuePressure = new System.Windows.Forms.Label();
            this.labelTimeStamp = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxDisplayErrors2 = new System.Windows.Forms.CheckBox();
            this.dataGridConvertedPreView = new System.Windows.Forms.DataGridView();
            this.status2 = new System.Windows.Forms.DataGridViewImageColumn();
            this.location = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timestamp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.message = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            this.panelButtons.SuspendLayout();
            this.statusStrip1.SuspendLayout();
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
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Controls.Add(this.buttonNext);
            this.panelButtons.Controls.Add(this.buttonFinish);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonBack);
            this.panelButtons.Name = "panelButtons";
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
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusWarningImage,
            this.toolStripProgressBar1,
            this.toolStripStatusLabel1});
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.SizingGrip = false;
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
            this.groupBoxStep2.Controls.Add(this.checkBoxAddMonitoringPoint);
            this.groupBoxStep2.Controls.Add(this.labelFormatUnit);
            this.groupBoxStep2.Controls.Add(this.labelSource);
            this.groupBoxStep2.Controls.Add(this.labelDestination);
            this.groupBoxStep2.Controls.Add(this.comboBoxDateFormat);
            this.groupBoxStep2.Controls.Add(this.comboBoxMonPointSource);
            this.groupBoxStep2.Controls.Add(this.labelValueTemperature);
            this.groupBoxStep2.Controls.Add(this.comboBoxLengthUnitSource);
            this.groupBoxStep2.Controls.Add(this.comboBoxMeasurementValueSource);
            this.groupBoxStep2.Controls.Add(this.comboBoxTimeStamp);
            this.groupBoxStep2.Controls.Add(this.labelValuePressure);
            this.groupBoxStep2.Controls.Add(this.labelTimeStamp);
            this.groupBoxStep2.Name = "groupBoxStep2";
            this.groupBoxStep2.TabStop = false;
            // 
            // checkBoxAddMonitoringPoint
            // 
            resources.ApplyResources(this.checkBoxAddMonitoringPoint, "checkBoxAddMonitoringPoint");
            this.checkBoxAddMonitoringPoint.Name = "checkBoxAddMonitoringPoint";
            this.checkBoxAddMonitoringPoint.UseVisualStyleBackColor = true;
            this.checkBoxAddMonitoringPoint.CheckedChanged += new System.EventHandler(this.CheckBoxAddMonitoringPoint_CheckedChanged_1);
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
            // comboBoxDateFormat
            // 
            resources.ApplyResources(this.comboBoxDateFormat, "comboBoxDateFormat");
            this.comboBoxDateFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDateFormat.FormattingEnabled = true;
            this.comboBoxDateFormat.Items.AddRange(new object[] {
            resources.GetString("comboBoxDateFormat.Items"),
            resources.GetString("comboBoxDateFormat.Items1"),
            resources.GetString("comboBoxDateFormat.Items2")});
            this.comboBoxDateFormat.Name = "comboBoxDateFormat";
            this.comboBoxDateFormat.SelectedIndexChanged += new System.EventHandler(this.ComboBoxDateFormat_SelectedIndexChanged);
            // 
            // comboBoxMonPointSource
            // 
            resources.ApplyResources(this.comboBoxMonPointSource, "comboBoxMonPointSource");
            this.comboBoxMonPointSource.FormattingEnabled = true;
            this.comboBoxMonPointSource.Name = "comboBoxMonPointSource";
            // 
            // labelValueTemperature
            // 
            resources.ApplyResources(this.labelValueTemperature, "labelValueTemperature");
            this.labelValueTemperature.Name = "labelValueTemperature";
            // 
            // comboBoxLengthUnitSource
            // 
            resources.ApplyResources(this.comboBoxLengthUnitSource, "comboBoxLengthUnitSource");
            this.comboBoxLengthUnitSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLengthUnitSource.FormattingEnabled = true;
            this.comboBoxLengthUnitSource.Name = "comboBoxLengthUnitSource";
            // 
            // comboBoxMeasurementValueSource
            // 
            resources.ApplyResources(this.comboBoxMeasurementValueSource, "comboBoxMeasurementValueSource");
            this.comboBoxMeasurementValueSource.FormattingEnabled = true;
            this.comboBoxMeasurementValueSource.Name = "comboBoxMeasurementValueSource";
            this.comboBoxMeasurementValueSource.SelectedIndexChanged += new System.EventHandler(this.ComboBoxValue_SelectedIndexChanged);
            // 
            // comboBoxTimeStamp
            // 
            resources.ApplyResources(this.comboBoxTimeStamp, "comboBoxTimeStamp");
            this.comboBoxTimeStamp.FormattingEnabled = true;
            this.comboBoxTimeStamp.Name = "comboBoxTimeStamp";
            this.comboBoxTimeStamp.SelectedIndexChanged += new System.EventHandler(this.ComboBoxValue_SelectedIndexChanged);
            // 
            // labelValuePressure
            // 
            resources.ApplyResources(this.labelValuePressure, "labelValuePressure");
            this.labelValuePressure.Name = "labelValuePressure";
            // 
            // labelTimeStamp
            // 
            resources.ApplyResources(this.labelTimeStamp, "labelTimeStamp");
            this.labelTimeStamp.Name = "labelTimeStamp";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.checkBoxDisplayErrors2);
            this.groupBox1.Controls.Add(this.dataGridConvertedPreView);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // checkBoxDisplayErrors2
            // 
            resources.ApplyResources(this.checkBoxDisplayErrors2, "checkBoxDisplayErrors2");
            this.checkBoxDisplayErrors2.Name = "checkBoxDisplayErrors2";
            this.checkBoxDisplayErrors2.UseVisualStyleBackColor = true;
            this.checkBoxDisplayErrors2.CheckedChanged += new System.EventHandler(this.CheckBoxDisplayErrors2_CheckedChanged);
            // 
            // dataGridConvertedPreView
            // 
            resources.ApplyResources(this.dataGridConvertedPreView, "dataGridConvertedPreView");
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridConvertedPreView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridConvertedPreView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.status2,
            this.location,
            this.timestamp,
            this.value,
            this.message});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridConvertedPreView.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridConvertedPreView.Name = "dataGridConvertedPreView";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            // location
            // 
            this.location.DataPropertyName = "location";
            this.location.FillWeight = 15F;
            resources.ApplyResources(this.location, "location");
            this.location.Name = "location";
            // 
            // timestamp
            // 
            this.timestamp.DataPropertyName = "timestamp";
            this.timestamp.FillWeight = 15F;
            resources.ApplyResources(this.timestamp, "timestamp");
            this.timestamp.Name = "timestamp";
            // 
            // value
            // 
            this.value.DataPropertyName = "value";
            resources.ApplyResources(this.value, "value");
            this.value.Name = "value";
            // 
            // message
            // 
            this.message.DataPropertyName = "message";
            this.message.FillWeight = 30F;
            resources.ApplyResources(this.message, "message");
            this.message.Name = "message";
            this.message.ReadOnly = true;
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
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewPreviewData.DefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewPreviewData.Name = "dataGridViewPreviewData";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            // FormImportManualMeasurement
            // 
            this.AcceptButton = this.buttonNext;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelStep2);
            this.Controls.Add(this.panelStep1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormImportManualMeasurement";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.FormImportManualMeasurements_Load);
            this.panelButtons.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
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

        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button buttonFinish;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonBack;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Panel panelStep2;
        private System.Windows.Forms.GroupBox groupBoxStep2;
        private System.Windows.Forms.ComboBox comboBoxLengthUnitSource;
        private System.Windows.Forms.ComboBox comboBoxMeasurementValueSource;
        private System.Windows.Forms.ComboBox comboBoxTimeStamp;
        private System.Windows.Forms.Label labelValuePressure;
        private System.Windows.Forms.Label labelTimeStamp;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView dataGridConvertedPreView;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusWarningImage;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.CheckBox checkBoxDisplayErrors2;
        private System.Windows.Forms.ComboBox comboBoxMonPointSource;
        private System.Windows.Forms.Label labelValueTemperature;
        private System.Windows.Forms.ComboBox comboBoxDateFormat;
        private System.Windows.Forms.TextBox textBoxTitle2;
        private System.Windows.Forms.Label labelDestination;
        private System.Windows.Forms.Label labelFormatUnit;
        private System.Windows.Forms.Label labelSource;
        private System.Windows.Forms.GroupBox groupBoxDelimiters;
        private System.Windows.Forms.TextBox textBoxDelimiterOther;
        private System.Windows.Forms.CheckBox checkBoxDelimiterOther;
        private System.Windows.Forms.CheckBox checkBoxDelimiterComma;
        private System.Windows.Forms.CheckBox checkBoxDelimiterSemiColon;
        private System.Windows.Forms.CheckBox checkBoxDelimeterTab;
        private System.Windows.Forms.TextBox textBoxTitle;
        private System.Windows.Forms.GroupBox groupBoxDataPreview;
        private System.Windows.Forms.CheckBox checkBoxDisplayErrors1;
        private System.Windows.Forms.DataGridView dataGridViewPreviewData;
        private System.Windows.Forms.DataGridViewImageColumn status;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxFirstRowContainsHeader;
        private System.Windows.Forms.NumericUpDown numericStartImportAtRow;
        private System.Windows.Forms.CheckBox checkBoxFieldsEnclosedInQuotes;
        private System.Windows.Forms.Panel panelStep1;
        private System.Windows.Forms.CheckBox checkBoxAddMonitoringPoint;
        private System.Windows.Forms.DataGridViewImageColumn status2;
        private System.Windows.Forms.DataGridViewTextBoxColumn location;
        private System.Windows.Forms.DataGridViewTextBoxColumn timestamp;
        private System.Windows.Forms.DataGridViewTextBoxColumn value;
        private System.Windows.Forms.DataGridViewTextBoxColumn message;
    }
}
