namespace DiverOffice.Gui {
    partial class FormManualMeasurements {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormManualMeasurements));
            this.dateTimePickerTime = new System.Windows.Forms.DateTimePicker();
            this.labelTime = new System.Windows.Forms.Label();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonLSSave = new System.Windows.Forms.Button();
            this.buttonLSCancel = new System.Windows.Forms.Button();
            this.labelLocationValue = new System.Windows.Forms.Label();
            this.labelX = new System.Windows.Forms.Label();
            this.dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
            this.labelDate = new System.Windows.Forms.Label();
            this.labelManualMeasurementUnit = new System.Windows.Forms.Label();
            this.labelManualMeasurement = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pictureBoxManualMeasurement = new System.Windows.Forms.PictureBox();
            this.decimalTextBoxManualMeasurement = new DiverOffice.Gui.Controls.DecimalTextBox();
            this.panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxManualMeasurement)).BeginInit();
            this.SuspendLayout();
            // 
            // dateTimePickerTime
            // 
            resources.ApplyResources(this.dateTimePickerTime, "dateTimePickerTime");
            this.dateTimePickerTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimePickerTime.Name = "dateTimePickerTime";
            this.dateTimePickerTime.ShowUpDown = true;
            this.toolTip1.SetToolTip(this.dateTimePickerTime, resources.GetString("dateTimePickerTime.ToolTip"));
            this.dateTimePickerTime.ValueChanged += new System.EventHandler(this.dateTimePickerTime_ValueChanged);
            // 
            // labelTime
            // 
            resources.ApplyResources(this.labelTime, "labelTime");
            this.labelTime.Name = "labelTime";
            this.toolTip1.SetToolTip(this.labelTime, resources.GetString("labelTime.ToolTip"));
            // 
            // panelButtons
            // 
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Controls.Add(this.buttonHelp);
            this.panelButtons.Controls.Add(this.buttonLSSave);
            this.panelButtons.Controls.Add(this.buttonLSCancel);
            this.panelButtons.Name = "panelButtons";
            this.toolTip1.SetToolTip(this.panelButtons, resources.GetString("panelButtons.ToolTip"));
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.toolTip1.SetToolTip(this.buttonHelp, resources.GetString("buttonHelp.ToolTip"));
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonLSSave
            // 
            resources.ApplyResources(this.buttonLSSave, "buttonLSSave");
            this.buttonLSSave.Name = "buttonLSSave";
            this.toolTip1.SetToolTip(this.buttonLSSave, resources.GetString("buttonLSSave.ToolTip"));
            this.buttonLSSave.UseVisualStyleBackColor = true;
            this.buttonLSSave.Click += new System.EventHandler(this.buttonLSSave_Click);
            // 
            // buttonLSCancel
            // 
            resources.ApplyResources(this.buttonLSCancel, "buttonLSCancel");
            this.buttonLSCancel.Name = "buttonLSCancel";
            this.toolTip1.SetToolTip(this.buttonLSCancel, resources.GetString("buttonLSCancel.ToolTip"));
            this.buttonLSCancel.UseVisualStyleBackColor = true;
            this.buttonLSCancel.Click += new System.EventHandler(this.buttonLSCancel_Click);
            // 
            // labelLocationValue
            // 
            resources.ApplyResources(this.labelLocationValue, "labelLocationValue");
            this.labelLocationValue.Name = "labelLocationValue";
            this.toolTip1.SetToolTip(this.labelLocationValue, resources.GetString("labelLocationValue.ToolTip"));
            // 
            // labelX
            // 
            resources.ApplyResources(this.labelX, "labelX");
            this.labelX.Name = "labelX";
            this.toolTip1.SetToolTip(this.labelX, resources.GetString("labelX.ToolTip"));
            // 
            // dateTimePickerDate
            // 
            resources.ApplyResources(this.dateTimePickerDate, "dateTimePickerDate");
            this.dateTimePickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerDate.Name = "dateTimePickerDate";
            this.toolTip1.SetToolTip(this.dateTimePickerDate, resources.GetString("dateTimePickerDate.ToolTip"));
            this.dateTimePickerDate.ValueChanged += new System.EventHandler(this.dateTimePickerDate_ValueChanged);
            // 
            // labelDate
            // 
            resources.ApplyResources(this.labelDate, "labelDate");
            this.labelDate.Name = "labelDate";
            this.toolTip1.SetToolTip(this.labelDate, resources.GetString("labelDate.ToolTip"));
            // 
            // labelManualMeasurementUnit
            // 
            resources.ApplyResources(this.labelManualMeasurementUnit, "labelManualMeasurementUnit");
            this.labelManualMeasurementUnit.Name = "labelManualMeasurementUnit";
            this.toolTip1.SetToolTip(this.labelManualMeasurementUnit, resources.GetString("labelManualMeasurementUnit.ToolTip"));
            // 
            // labelManualMeasurement
            // 
            resources.ApplyResources(this.labelManualMeasurement, "labelManualMeasurement");
            this.labelManualMeasurement.Name = "labelManualMeasurement";
            this.toolTip1.SetToolTip(this.labelManualMeasurement, resources.GetString("labelManualMeasurement.ToolTip"));
            // 
            // pictureBoxManualMeasurement
            // 
            resources.ApplyResources(this.pictureBoxManualMeasurement, "pictureBoxManualMeasurement");
            this.pictureBoxManualMeasurement.Name = "pictureBoxManualMeasurement";
            this.pictureBoxManualMeasurement.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxManualMeasurement, resources.GetString("pictureBoxManualMeasurement.ToolTip"));
            // 
            // decimalTextBoxManualMeasurement
            // 
            resources.ApplyResources(this.decimalTextBoxManualMeasurement, "decimalTextBoxManualMeasurement");
            this.decimalTextBoxManualMeasurement.AllowDecimal = true;
            this.decimalTextBoxManualMeasurement.AllowNegative = false;
            this.decimalTextBoxManualMeasurement.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.decimalTextBoxManualMeasurement.CheckPrecision = false;
            this.decimalTextBoxManualMeasurement.DecimalPrecision = 8;
            this.decimalTextBoxManualMeasurement.DecimalScaleOnFocus = 2;
            this.decimalTextBoxManualMeasurement.DecimalScaleOnLostFocus = 2;
            this.decimalTextBoxManualMeasurement.DecimalValue = null;
            this.decimalTextBoxManualMeasurement.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.decimalTextBoxManualMeasurement.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.decimalTextBoxManualMeasurement.Name = "decimalTextBoxManualMeasurement";
            this.toolTip1.SetToolTip(this.decimalTextBoxManualMeasurement, resources.GetString("decimalTextBoxManualMeasurement.ToolTip"));
            // 
            // FormManualMeasurements
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.decimalTextBoxManualMeasurement);
            this.Controls.Add(this.dateTimePickerTime);
            this.Controls.Add(this.labelTime);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.labelLocationValue);
            this.Controls.Add(this.labelX);
            this.Controls.Add(this.pictureBoxManualMeasurement);
            this.Controls.Add(this.dateTimePickerDate);
            this.Controls.Add(this.labelDate);
            this.Controls.Add(this.labelManualMeasurementUnit);
            this.Controls.Add(this.labelManualMeasurement);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FormManualMeasurements";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormManualMeasurements_KeyDown);
            this.panelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxManualMeasurement)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DateTimePicker dateTimePickerTime;
        private System.Windows.Forms.Label labelTime;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button buttonLSSave;
        private System.Windows.Forms.Button buttonLSCancel;
        private System.Windows.Forms.Label labelLocationValue;
        private System.Windows.Forms.Label labelX;
        private System.Windows.Forms.PictureBox pictureBoxManualMeasurement;
        private System.Windows.Forms.DateTimePicker dateTimePickerDate;
        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.Label labelManualMeasurementUnit;
        private System.Windows.Forms.Label labelManualMeasurement;
        private DiverOffice.Gui.Controls.DecimalTextBox decimalTextBoxManualMeasurement;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
