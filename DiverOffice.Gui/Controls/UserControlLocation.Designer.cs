namespace DiverOffice.Gui.Controls
{
    partial class UserControlLocation
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlLocation));
            this.radioButtonDiverTypeBaro = new System.Windows.Forms.RadioButton();
            this.radioButtonDiverTypeRegular = new System.Windows.Forms.RadioButton();
            this.labelLocationType = new System.Windows.Forms.Label();
            this.labelTopOfCasingUnit = new System.Windows.Forms.Label();
            this.groupBoxRegular = new System.Windows.Forms.GroupBox();
            this.decimalTextBoxTopOfCasing = new DecimalTextBox();
            this.groupBoxBaroCompensationOption = new System.Windows.Forms.GroupBox();
            this.buttonBaroCompOptionSet = new System.Windows.Forms.Button();
            this.panelCableLentgh = new System.Windows.Forms.Panel();
            this.decimalTextBoxtCableLength = new DecimalTextBox();
            this.numericTextBoxCalculatedCableLength = new NumericTextBox();
            this.labelCalculatedCableLengthUnit = new System.Windows.Forms.Label();
            this.labelLSCableLength = new System.Windows.Forms.Label();
            this.radioButtonCalculated = new System.Windows.Forms.RadioButton();
            this.labelLS_A = new System.Windows.Forms.Label();
            this.radioButtonUser = new System.Windows.Forms.RadioButton();
            this.labelCableLengthUnit = new System.Windows.Forms.Label();
            this.labelLS_ACalculated = new System.Windows.Forms.Label();
            this.labelVerticalReference = new System.Windows.Forms.Label();
            this.labelLS_B = new System.Windows.Forms.Label();
            this.pictureLocationSettings = new System.Windows.Forms.PictureBox();
            this.cboboxBarometerLocation = new System.Windows.Forms.ComboBox();
            this.labelLSBaroLocation = new System.Windows.Forms.Label();
            this.labelLSTopOfCasing = new System.Windows.Forms.Label();
            this.labelLocationSetting = new System.Windows.Forms.Label();
            this.labelLocationName = new System.Windows.Forms.Label();
            this.groupBoxBaro = new System.Windows.Forms.GroupBox();
            this.labelKNMI = new System.Windows.Forms.Label();
            this.pictureBoxBaro = new System.Windows.Forms.PictureBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.panelLSButtons = new System.Windows.Forms.Panel();
            this.groupBoxRegular.SuspendLayout();
            this.groupBoxBaroCompensationOption.SuspendLayout();
            this.panelCableLentgh.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLocationSettings)).BeginInit();
            this.groupBoxBaro.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBaro)).BeginInit();
            this.panelLSButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButtonDiverTypeBaro
            // 
            resources.ApplyResources(this.radioButtonDiverTypeBaro, "radioButtonDiverTypeBaro");
            this.radioButtonDiverTypeBaro.Name = "radioButtonDiverTypeBaro";
            this.radioButtonDiverTypeBaro.UseVisualStyleBackColor = true;
            this.radioButtonDiverTypeBaro.CheckedChanged += new System.EventHandler(this.radioButtonLSDiverTypeBaro_CheckedChanged);
            // 
            // radioButtonDiverTypeRegular
            // 
            resources.ApplyResources(this.radioButtonDiverTypeRegular, "radioButtonDiverTypeRegular");
            this.radioButtonDiverTypeRegular.Checked = true;
            this.radioButtonDiverTypeRegular.Name = "radioButtonDiverTypeRegular";
            this.radioButtonDiverTypeRegular.TabStop = true;
            this.radioButtonDiverTypeRegular.UseVisualStyleBackColor = true;
            // 
            // labelLocationType
            // 
            resources.ApplyResources(this.labelLocationType, "labelLocationType");
            this.labelLocationType.Name = "labelLocationType";
            // 
            // labelTopOfCasingUnit
            // 
            resources.ApplyResources(this.labelTopOfCasingUnit, "labelTopOfCasingUnit");
            this.labelTopOfCasingUnit.Name = "labelTopOfCasingUnit";
            // 
            // groupBoxRegular
            // 
            resources.ApplyResources(this.groupBoxRegular, "groupBoxRegular");
            this.groupBoxRegular.Controls.Add(this.decimalTextBoxTopOfCasing);
            this.groupBoxRegular.Controls.Add(this.groupBoxBaroCompensationOption);
            this.groupBoxRegular.Controls.Add(this.panelCableLentgh);
            this.groupBoxRegular.Controls.Add(this.labelVerticalReference);
            this.groupBoxRegular.Controls.Add(this.labelLS_B);
            this.groupBoxRegular.Controls.Add(this.pictureLocationSettings);
            this.groupBoxRegular.Controls.Add(this.cboboxBarometerLocation);
            this.groupBoxRegular.Controls.Add(this.labelLSBaroLocation);
            this.groupBoxRegular.Controls.Add(this.labelLSTopOfCasing);
            this.groupBoxRegular.Controls.Add(this.radioButtonDiverTypeRegular);
            this.groupBoxRegular.Controls.Add(this.labelTopOfCasingUnit);
            this.groupBoxRegular.Name = "groupBoxRegular";
            this.groupBoxRegular.TabStop = false;
            // 
            // decimalTextBoxTopOfCasing
            // 
            resources.ApplyResources(this.decimalTextBoxTopOfCasing, "decimalTextBoxTopOfCasing");
            this.decimalTextBoxTopOfCasing.AllowDecimal = true;
            this.decimalTextBoxTopOfCasing.AllowNegative = false;
            this.decimalTextBoxTopOfCasing.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.decimalTextBoxTopOfCasing.CheckPrecision = false;
            this.decimalTextBoxTopOfCasing.DecimalPrecision = 8;
            this.decimalTextBoxTopOfCasing.DecimalScaleOnFocus = 2;
            this.decimalTextBoxTopOfCasing.DecimalScaleOnLostFocus = 2;
            this.decimalTextBoxTopOfCasing.DecimalValue = null;
            this.decimalTextBoxTopOfCasing.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.decimalTextBoxTopOfCasing.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.decimalTextBoxTopOfCasing.Name = "decimalTextBoxTopOfCasing";
            // 
            // groupBoxBaroCompensationOption
            // 
            resources.ApplyResources(this.groupBoxBaroCompensationOption, "groupBoxBaroCompensationOption");
            this.groupBoxBaroCompensationOption.Controls.Add(this.buttonBaroCompOptionSet);
            this.groupBoxBaroCompensationOption.Name = "groupBoxBaroCompensationOption";
            this.groupBoxBaroCompensationOption.TabStop = false;
            // 
            // buttonBaroCompOptionSet
            // 
            resources.ApplyResources(this.buttonBaroCompOptionSet, "buttonBaroCompOptionSet");
            this.buttonBaroCompOptionSet.Name = "buttonBaroCompOptionSet";
            this.buttonBaroCompOptionSet.UseVisualStyleBackColor = true;
            this.buttonBaroCompOptionSet.Click += new System.EventHandler(this.ButtonBaroCompOptionSet_Click);
            // 
            // panelCableLentgh
            // 
            resources.ApplyResources(this.panelCableLentgh, "panelCableLentgh");
            this.panelCableLentgh.Controls.Add(this.decimalTextBoxtCableLength);
            this.panelCableLentgh.Controls.Add(this.numericTextBoxCalculatedCableLength);
            this.panelCableLentgh.Controls.Add(this.labelCalculatedCableLengthUnit);
            this.panelCableLentgh.Controls.Add(this.labelLSCableLength);
            this.panelCableLentgh.Controls.Add(this.radioButtonCalculated);
            this.panelCableLentgh.Controls.Add(this.labelLS_A);
            this.panelCableLentgh.Controls.Add(this.radioButtonUser);
            this.panelCableLentgh.Controls.Add(this.labelCableLengthUnit);
            this.panelCableLentgh.Controls.Add(this.labelLS_ACalculated);
            this.panelCableLentgh.Name = "panelCableLentgh";
            // 
            // decimalTextBoxtCableLength
            // 
            resources.ApplyResources(this.decimalTextBoxtCableLength, "decimalTextBoxtCableLength");
            this.decimalTextBoxtCableLength.AllowDecimal = true;
            this.decimalTextBoxtCableLength.AllowNegative = false;
            this.decimalTextBoxtCableLength.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.decimalTextBoxtCableLength.CheckPrecision = false;
            this.decimalTextBoxtCableLength.DecimalPrecision = 8;
            this.decimalTextBoxtCableLength.DecimalScaleOnFocus = 2;
            this.decimalTextBoxtCableLength.DecimalScaleOnLostFocus = 2;
            this.decimalTextBoxtCableLength.DecimalValue = null;
            this.decimalTextBoxtCableLength.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.decimalTextBoxtCableLength.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.decimalTextBoxtCableLength.Name = "decimalTextBoxtCableLength";
            // 
            // numericTextBoxCalculatedCableLength
            // 
            resources.ApplyResources(this.numericTextBoxCalculatedCableLength, "numericTextBoxCalculatedCableLength");
            this.numericTextBoxCalculatedCableLength.AllowDecimal = true;
            this.numericTextBoxCalculatedCableLength.AllowNegative = false;
            this.numericTextBoxCalculatedCableLength.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.numericTextBoxCalculatedCableLength.CheckPrecision = false;
            this.numericTextBoxCalculatedCableLength.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.numericTextBoxCalculatedCableLength.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericTextBoxCalculatedCableLength.Name = "numericTextBoxCalculatedCableLength";
            this.numericTextBoxCalculatedCableLength.NumericPrecision = 8;
            this.numericTextBoxCalculatedCableLength.NumericScaleOnFocus = 2;
            this.numericTextBoxCalculatedCableLength.NumericScaleOnLostFocus = 2;
            this.numericTextBoxCalculatedCableLength.NumericValue = null;
            // 
            // labelCalculatedCableLengthUnit
            // 
            resources.ApplyResources(this.labelCalculatedCableLengthUnit, "labelCalculatedCableLengthUnit");
            this.labelCalculatedCableLengthUnit.Name = "labelCalculatedCableLengthUnit";
            // 
            // labelLSCableLength
            // 
            resources.ApplyResources(this.labelLSCableLength, "labelLSCableLength");
            this.labelLSCableLength.Name = "labelLSCableLength";
            // 
            // radioButtonCalculated
            // 
            resources.ApplyResources(this.radioButtonCalculated, "radioButtonCalculated");
            this.radioButtonCalculated.Name = "radioButtonCalculated";
            this.radioButtonCalculated.UseVisualStyleBackColor = true;
            this.radioButtonCalculated.CheckedChanged += new System.EventHandler(this.RadioButtonUser_CheckedChanged);
            // 
            // labelLS_A
            // 
            resources.ApplyResources(this.labelLS_A, "labelLS_A");
            this.labelLS_A.Name = "labelLS_A";
            // 
            // radioButtonUser
            // 
            resources.ApplyResources(this.radioButtonUser, "radioButtonUser");
            this.radioButtonUser.Checked = true;
            this.radioButtonUser.Name = "radioButtonUser";
            this.radioButtonUser.TabStop = true;
            this.radioButtonUser.UseVisualStyleBackColor = true;
            this.radioButtonUser.CheckedChanged += new System.EventHandler(this.RadioButtonUser_CheckedChanged);
            // 
            // labelCableLengthUnit
            // 
            resources.ApplyResources(this.labelCableLengthUnit, "labelCableLengthUnit");
            this.labelCableLengthUnit.Name = "labelCableLengthUnit";
            this.labelCableLengthUnit.TextChanged += new System.EventHandler(this.LabelCableLengthUnit_TextChanged);
            // 
            // labelLS_ACalculated
            // 
            resources.ApplyResources(this.labelLS_ACalculated, "labelLS_ACalculated");
            this.labelLS_ACalculated.Name = "labelLS_ACalculated";
            // 
            // labelVerticalReference
            // 
            resources.ApplyResources(this.labelVerticalReference, "labelVerticalReference");
            this.labelVerticalReference.BackColor = System.Drawing.SystemColors.Control;
            this.labelVerticalReference.ForeColor = System.Drawing.Color.Red;
            this.labelVerticalReference.Name = "labelVerticalReference";
            // 
            // labelLS_B
            // 
            resources.ApplyResources(this.labelLS_B, "labelLS_B");
            this.labelLS_B.Name = "labelLS_B";
            // 
            // pictureLocationSettings
            // 
            resources.ApplyResources(this.pictureLocationSettings, "pictureLocationSettings");
            this.pictureLocationSettings.Image = global::DiverOffice.Gui.Properties.Resources.location_settings;
            this.pictureLocationSettings.Name = "pictureLocationSettings";
            this.pictureLocationSettings.TabStop = false;
            // 
            // cboboxBarometerLocation
            // 
            resources.ApplyResources(this.cboboxBarometerLocation, "cboboxBarometerLocation");
            this.cboboxBarometerLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboboxBarometerLocation.FormattingEnabled = true;
            this.cboboxBarometerLocation.Name = "cboboxBarometerLocation";
            // 
            // labelLSBaroLocation
            // 
            resources.ApplyResources(this.labelLSBaroLocation, "labelLSBaroLocation");
            this.labelLSBaroLocation.Name = "labelLSBaroLocation";
            // 
            // labelLSTopOfCasing
            // 
            resources.ApplyResources(this.labelLSTopOfCasing, "labelLSTopOfCasing");
            this.labelLSTopOfCasing.Name = "labelLSTopOfCasing";
            // 
            // labelLocationSetting
            // 
            resources.ApplyResources(this.labelLocationSetting, "labelLocationSetting");
            this.labelLocationSetting.Name = "labelLocationSetting";
            // 
            // labelLocationName
            // 
            resources.ApplyResources(this.labelLocationName, "labelLocationName");
            this.labelLocationName.Name = "labelLocationName";
            // 
            // groupBoxBaro
            // 
            resources.ApplyResources(this.groupBoxBaro, "groupBoxBaro");
            this.groupBoxBaro.Controls.Add(this.labelKNMI);
            this.groupBoxBaro.Controls.Add(this.pictureBoxBaro);
            this.groupBoxBaro.Controls.Add(this.radioButtonDiverTypeBaro);
            this.groupBoxBaro.Name = "groupBoxBaro";
            this.groupBoxBaro.TabStop = false;
            // 
            // labelKNMI
            // 
            resources.ApplyResources(this.labelKNMI, "labelKNMI");
            this.labelKNMI.Name = "labelKNMI";
            // 
            // pictureBoxBaro
            // 
            resources.ApplyResources(this.pictureBoxBaro, "pictureBoxBaro");
            this.pictureBoxBaro.Image = global::DiverOffice.Gui.Properties.Resources.Baro_Location;
            this.pictureBoxBaro.Name = "pictureBoxBaro";
            this.pictureBoxBaro.TabStop = false;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonLSCancel_Click);
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonLSSave_Click);
            // 
            // panelLSButtons
            // 
            resources.ApplyResources(this.panelLSButtons, "panelLSButtons");
            this.panelLSButtons.Controls.Add(this.buttonSave);
            this.panelLSButtons.Controls.Add(this.buttonCancel);
            this.panelLSButtons.Name = "panelLSButtons";
            // 
            // UserControlLocation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxRegular);
            this.Controls.Add(this.groupBoxBaro);
            this.Controls.Add(this.labelLocationName);
            this.Controls.Add(this.labelLocationSetting);
            this.Controls.Add(this.labelLocationType);
            this.Controls.Add(this.panelLSButtons);
            this.Name = "UserControlLocation";
            this.groupBoxRegular.ResumeLayout(false);
            this.groupBoxRegular.PerformLayout();
            this.groupBoxBaroCompensationOption.ResumeLayout(false);
            this.panelCableLentgh.ResumeLayout(false);
            this.panelCableLentgh.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLocationSettings)).EndInit();
            this.groupBoxBaro.ResumeLayout(false);
            this.groupBoxBaro.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBaro)).EndInit();
            this.panelLSButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton radioButtonDiverTypeBaro;
        private System.Windows.Forms.RadioButton radioButtonDiverTypeRegular;
        private System.Windows.Forms.Label labelLocationType;
        private System.Windows.Forms.Label labelTopOfCasingUnit;
        private System.Windows.Forms.GroupBox groupBoxRegular;
        private System.Windows.Forms.Label labelVerticalReference;
        private System.Windows.Forms.Label labelCableLengthUnit;
        private System.Windows.Forms.Label labelLS_A;
        private System.Windows.Forms.Label labelLS_B;
        private System.Windows.Forms.PictureBox pictureLocationSettings;
        private System.Windows.Forms.ComboBox cboboxBarometerLocation;
        private System.Windows.Forms.Label labelLSCableLength;
        private System.Windows.Forms.Label labelLSBaroLocation;
        private System.Windows.Forms.Label labelLSTopOfCasing;
        private System.Windows.Forms.Label labelLocationSetting;
        private System.Windows.Forms.Label labelLocationName;
        private System.Windows.Forms.GroupBox groupBoxBaro;
        private System.Windows.Forms.PictureBox pictureBoxBaro;
        private System.Windows.Forms.RadioButton radioButtonCalculated;
        private System.Windows.Forms.RadioButton radioButtonUser;
        private NumericTextBox numericTextBoxCalculatedCableLength;
        private System.Windows.Forms.Label labelLS_ACalculated;
        private System.Windows.Forms.Label labelCalculatedCableLengthUnit;
        private System.Windows.Forms.Panel panelCableLentgh;
        private System.Windows.Forms.GroupBox groupBoxBaroCompensationOption;
        private System.Windows.Forms.Button buttonBaroCompOptionSet;
        private DecimalTextBox decimalTextBoxtCableLength;
        private DecimalTextBox decimalTextBoxTopOfCasing;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Panel panelLSButtons;
        private System.Windows.Forms.Label labelKNMI;
    }
}
