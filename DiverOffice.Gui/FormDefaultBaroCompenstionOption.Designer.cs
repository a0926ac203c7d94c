namespace DiverOffice.Gui
{
    partial class FormDefaultBaroCompenstionOption
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.GroupBox groupBoxDensity;
        private System.Windows.Forms.Label labelDensityDescription;
        private System.Windows.Forms.Label labelTDSUnit;
        private Controls.NumericTextBox textBoxTDSValue;
        private System.Windows.Forms.Label labelTDS;
        private System.Windows.Forms.Label labelDensityDescrib;
        private System.Windows.Forms.Label labelDensityUnit;
        private Controls.NumericTextBox textBoxDensityValue;
        private System.Windows.Forms.Label labelDensity;
        private System.Windows.Forms.ComboBox comboBoxDensity;
        private System.Windows.Forms.GroupBox groupBoxGravity;
        private System.Windows.Forms.Panel panelGravity;
        private System.Windows.Forms.Label labelAltitudeUnit;
        private System.Windows.Forms.Label labelLatitudeUnit;
        private Controls.NumericTextBox textBoxAltitudeValue;
        private Controls.NumericTextBox textBoxLatitudeValue;
        private System.Windows.Forms.Label labelAltitude;
        private System.Windows.Forms.Label labelLatitude;
        private System.Windows.Forms.Label labelGravityUnit;
        private Controls.NumericTextBox textBoxGravityValue;
        private System.Windows.Forms.Label labelGravity;
        private System.Windows.Forms.ComboBox comboBoxGravity;
        private System.Windows.Forms.ComboBox cboboxBarometerLocation;
        private System.Windows.Forms.Label labelLSBaroLocation;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labelNotice;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDefaultBaroCompenstionOption));
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.groupBoxDensity = new System.Windows.Forms.GroupBox();
            this.labelDensityDescription = new System.Windows.Forms.Label();
            this.labelTDSUnit = new System.Windows.Forms.Label();
            this.textBoxTDSValue = new DiverOffice.Gui.Controls.NumericTextBox();
            this.labelTDS = new System.Windows.Forms.Label();
            this.labelDensityDescrib = new System.Windows.Forms.Label();
            this.labelDensityUnit = new System.Windows.Forms.Label();
            this.textBoxDensityValue = new DiverOffice.Gui.Controls.NumericTextBox();
            this.labelDensity = new System.Windows.Forms.Label();
            this.comboBoxDensity = new System.Windows.Forms.ComboBox();
            this.groupBoxGravity = new System.Windows.Forms.GroupBox();
            this.panelGravity = new System.Windows.Forms.Panel();
            this.labelAltitudeUnit = new System.Windows.Forms.Label();
            this.labelLatitudeUnit = new System.Windows.Forms.Label();
            this.textBoxAltitudeValue = new DiverOffice.Gui.Controls.NumericTextBox();
            this.textBoxLatitudeValue = new DiverOffice.Gui.Controls.NumericTextBox();
            this.labelAltitude = new System.Windows.Forms.Label();
            this.labelLatitude = new System.Windows.Forms.Label();
            this.labelGravityUnit = new System.Windows.Forms.Label();
            this.textBoxGravityValue = new DiverOffice.Gui.Controls.NumericTextBox();
            this.labelGravity = new System.Windows.Forms.Label();
            this.comboBoxGravity = new System.Windows.Forms.ComboBox();
            this.cboboxBarometerLocation = new System.Windows.Forms.ComboBox();
            this.labelLSBaroLocation = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelNotice = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBoxDensity.SuspendLayout();
            this.groupBoxGravity.SuspendLayout();
            this.panelGravity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // groupBoxDensity
            // 
            resources.ApplyResources(this.groupBoxDensity, "groupBoxDensity");
            this.groupBoxDensity.Controls.Add(this.labelDensityDescription);
            this.groupBoxDensity.Controls.Add(this.labelTDSUnit);
            this.groupBoxDensity.Controls.Add(this.textBoxTDSValue);
            this.groupBoxDensity.Controls.Add(this.labelTDS);
            this.groupBoxDensity.Controls.Add(this.labelDensityDescrib);
            this.groupBoxDensity.Controls.Add(this.labelDensityUnit);
            this.groupBoxDensity.Controls.Add(this.textBoxDensityValue);
            this.groupBoxDensity.Controls.Add(this.labelDensity);
            this.groupBoxDensity.Controls.Add(this.comboBoxDensity);
            this.groupBoxDensity.Name = "groupBoxDensity";
            this.groupBoxDensity.TabStop = false;
            // 
            // labelDensityDescription
            // 
            resources.ApplyResources(this.labelDensityDescription, "labelDensityDescription");
            this.labelDensityDescription.Name = "labelDensityDescription";
            // 
            // labelTDSUnit
            // 
            resources.ApplyResources(this.labelTDSUnit, "labelTDSUnit");
            this.labelTDSUnit.Name = "labelTDSUnit";
            // 
            // textBoxTDSValue
            // 
            this.textBoxTDSValue.AllowDecimal = true;
            this.textBoxTDSValue.AllowNegative = false;
            this.textBoxTDSValue.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.textBoxTDSValue.CheckPrecision = false;
            resources.ApplyResources(this.textBoxTDSValue, "textBoxTDSValue");
            this.textBoxTDSValue.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.textBoxTDSValue.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.textBoxTDSValue.Name = "textBoxTDSValue";
            this.textBoxTDSValue.NumericPrecision = 8;
            this.textBoxTDSValue.NumericScaleOnFocus = ((short)(2));
            this.textBoxTDSValue.NumericScaleOnLostFocus = ((short)(2));
            this.textBoxTDSValue.NumericValue = ((decimal?)(null));
            this.textBoxTDSValue.NumericValueChanged += new System.EventHandler(this.textBoxTDSValue_NumericValueChanged);
            // 
            // labelTDS
            // 
            resources.ApplyResources(this.labelTDS, "labelTDS");
            this.labelTDS.Name = "labelTDS";
            // 
            // labelDensityDescrib
            // 
            resources.ApplyResources(this.labelDensityDescrib, "labelDensityDescrib");
            this.labelDensityDescrib.Name = "labelDensityDescrib";
            // 
            // labelDensityUnit
            // 
            resources.ApplyResources(this.labelDensityUnit, "labelDensityUnit");
            this.labelDensityUnit.Name = "labelDensityUnit";
            // 
            // textBoxDensityValue
            // 
            this.textBoxDensityValue.AllowDecimal = true;
            this.textBoxDensityValue.AllowNegative = false;
            this.textBoxDensityValue.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.textBoxDensityValue.CheckPrecision = false;
            resources.ApplyResources(this.textBoxDensityValue, "textBoxDensityValue");
            this.textBoxDensityValue.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.textBoxDensityValue.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.textBoxDensityValue.Name = "textBoxDensityValue";
            this.textBoxDensityValue.NumericPrecision = 8;
            this.textBoxDensityValue.NumericScaleOnFocus = ((short)(2));
            this.textBoxDensityValue.NumericScaleOnLostFocus = ((short)(2));
            this.textBoxDensityValue.NumericValue = ((decimal?)(null));
            // 
            // labelDensity
            // 
            resources.ApplyResources(this.labelDensity, "labelDensity");
            this.labelDensity.Name = "labelDensity";
            // 
            // comboBoxDensity
            // 
            this.comboBoxDensity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDensity.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxDensity, "comboBoxDensity");
            this.comboBoxDensity.Name = "comboBoxDensity";
            this.comboBoxDensity.SelectedIndexChanged += new System.EventHandler(this.comboBoxDensity_SelectedIndexChanged);
            // 
            // groupBoxGravity
            // 
            this.groupBoxGravity.Controls.Add(this.panelGravity);
            this.groupBoxGravity.Controls.Add(this.labelGravityUnit);
            this.groupBoxGravity.Controls.Add(this.textBoxGravityValue);
            this.groupBoxGravity.Controls.Add(this.labelGravity);
            this.groupBoxGravity.Controls.Add(this.comboBoxGravity);
            resources.ApplyResources(this.groupBoxGravity, "groupBoxGravity");
            this.groupBoxGravity.Name = "groupBoxGravity";
            this.groupBoxGravity.TabStop = false;
            // 
            // panelGravity
            // 
            this.panelGravity.Controls.Add(this.labelAltitudeUnit);
            this.panelGravity.Controls.Add(this.labelLatitudeUnit);
            this.panelGravity.Controls.Add(this.textBoxAltitudeValue);
            this.panelGravity.Controls.Add(this.textBoxLatitudeValue);
            this.panelGravity.Controls.Add(this.labelAltitude);
            this.panelGravity.Controls.Add(this.labelLatitude);
            resources.ApplyResources(this.panelGravity, "panelGravity");
            this.panelGravity.Name = "panelGravity";
            // 
            // labelAltitudeUnit
            // 
            resources.ApplyResources(this.labelAltitudeUnit, "labelAltitudeUnit");
            this.labelAltitudeUnit.Name = "labelAltitudeUnit";
            // 
            // labelLatitudeUnit
            // 
            resources.ApplyResources(this.labelLatitudeUnit, "labelLatitudeUnit");
            this.labelLatitudeUnit.Name = "labelLatitudeUnit";
            // 
            // textBoxAltitudeValue
            // 
            this.textBoxAltitudeValue.AllowDecimal = true;
            this.textBoxAltitudeValue.AllowNegative = false;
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
            this.textBoxAltitudeValue.NumericScaleOnFocus = ((short)(2));
            this.textBoxAltitudeValue.NumericScaleOnLostFocus = ((short)(2));
            this.textBoxAltitudeValue.NumericValue = ((decimal?)(null));
            this.textBoxAltitudeValue.NumericValueChanged += new System.EventHandler(this.textBoxAltitudeValue_NumericValueChanged);
            // 
            // textBoxLatitudeValue
            // 
            this.textBoxLatitudeValue.AllowDecimal = true;
            this.textBoxLatitudeValue.AllowNegative = false;
            this.textBoxLatitudeValue.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.textBoxLatitudeValue.CheckPrecision = false;
            resources.ApplyResources(this.textBoxLatitudeValue, "textBoxLatitudeValue");
            this.textBoxLatitudeValue.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.textBoxLatitudeValue.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.textBoxLatitudeValue.Name = "textBoxLatitudeValue";
            this.textBoxLatitudeValue.NumericPrecision = 8;
            this.textBoxLatitudeValue.NumericScaleOnFocus = ((short)(2));
            this.textBoxLatitudeValue.NumericScaleOnLostFocus = ((short)(2));
            this.textBoxLatitudeValue.NumericValue = ((decimal?)(null));
            this.textBoxLatitudeValue.NumericValueChanged += new System.EventHandler(this.textBoxLatitudeValue_NumericValueChanged);
            // 
            // labelAltitude
            // 
            resources.ApplyResources(this.labelAltitude, "labelAltitude");
            this.labelAltitude.Name = "labelAltitude";
            // 
            // labelLatitude
            // 
            resources.ApplyResources(this.labelLatitude, "labelLatitude");
            this.labelLatitude.Name = "labelLatitude";
            // 
            // labelGravityUnit
            // 
            resources.ApplyResources(this.labelGravityUnit, "labelGravityUnit");
            this.labelGravityUnit.Name = "labelGravityUnit";
            // 
            // textBoxGravityValue
            // 
            this.textBoxGravityValue.AllowDecimal = true;
            this.textBoxGravityValue.AllowNegative = false;
            this.textBoxGravityValue.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.textBoxGravityValue.CheckPrecision = false;
            resources.ApplyResources(this.textBoxGravityValue, "textBoxGravityValue");
            this.textBoxGravityValue.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.textBoxGravityValue.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.textBoxGravityValue.Name = "textBoxGravityValue";
            this.textBoxGravityValue.NumericPrecision = 8;
            this.textBoxGravityValue.NumericScaleOnFocus = ((short)(2));
            this.textBoxGravityValue.NumericScaleOnLostFocus = ((short)(2));
            this.textBoxGravityValue.NumericValue = ((decimal?)(null));
            // 
            // labelGravity
            // 
            resources.ApplyResources(this.labelGravity, "labelGravity");
            this.labelGravity.Name = "labelGravity";
            // 
            // comboBoxGravity
            // 
            this.comboBoxGravity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGravity.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxGravity, "comboBoxGravity");
            this.comboBoxGravity.Name = "comboBoxGravity";
            this.comboBoxGravity.SelectedIndexChanged += new System.EventHandler(this.comboBoxGravity_SelectedIndexChanged);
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
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // labelNotice
            // 
            resources.ApplyResources(this.labelNotice, "labelNotice");
            this.labelNotice.Name = "labelNotice";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "Warning.bmp");
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.buttonHelp);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.buttonOk);
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.groupBoxDensity);
            this.panel2.Controls.Add(this.groupBoxGravity);
            this.panel2.Name = "panel2";
            // 
            // FormDefaultBaroCompenstionOption
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelNotice);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.cboboxBarometerLocation);
            this.Controls.Add(this.labelLSBaroLocation);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormDefaultBaroCompenstionOption";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.FormDefaultBaroCompenstionOption_Load);
            this.groupBoxDensity.ResumeLayout(false);
            this.groupBoxDensity.PerformLayout();
            this.groupBoxGravity.ResumeLayout(false);
            this.groupBoxGravity.PerformLayout();
            this.panelGravity.ResumeLayout(false);
            this.panelGravity.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
