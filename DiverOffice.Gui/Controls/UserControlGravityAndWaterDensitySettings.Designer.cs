using System.Windows.Forms;

namespace DiverOffice.Gui.Controls
{
   partial class UserControlGravityAndWaterDensitySettings
    {

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources =
                new System.ComponentModel.ComponentResourceManager(typeof(UserControlGravityAndWaterDensitySettings));
            groupBoxDensity = new GroupBox();
            labelDensityDescription = new Label();
            labelDensityUnit = new Label();
            textBoxDensityValue = new NumericTextBox();
            labelDensity = new Label();
            comboBoxDensity = new ComboBox();
            comboBoxGravity = new ComboBox();
            labelGravity = new Label();
            labelGravityUnit = new Label();
            panelGravity = new Panel();
            checkBoxUseToc = new CheckBox();
            labelAltitudeUnit = new Label();
            labelLatitudeUnit = new Label();
            textBoxAltitudeValue = new NumericTextBox();
            textBoxLatitudeValue = new NumericTextBox();
            labelAltitude = new Label();
            labelLatitude = new Label();
            groupBoxGravity = new GroupBox();
            textBoxGravityValue = new NumericTextBox();
            flowLayoutPanel1 = new FlowLayoutPanel();
            panel1 = new Panel();
            checkBoxDiverHubBaroComp = new CheckBox();
            groupBoxDensity.SuspendLayout();
            panelGravity.SuspendLayout();
            groupBoxGravity.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxDensity
            // 
            resources.ApplyResources(groupBoxDensity, "groupBoxDensity");
            groupBoxDensity.Controls.Add(labelDensityDescription);
            groupBoxDensity.Controls.Add(labelDensityUnit);
            groupBoxDensity.Controls.Add(textBoxDensityValue);
            groupBoxDensity.Controls.Add(labelDensity);
            groupBoxDensity.Controls.Add(comboBoxDensity);
            groupBoxDensity.Name = "groupBoxDensity";
            groupBoxDensity.TabStop = false;
            // 
            // labelDensityDescription
            // 
            resources.ApplyResources(labelDensityDescription, "labelDensityDescription");
            labelDensityDescription.Name = "labelDensityDescription";
            // 
            // labelDensityUnit
            // 
            resources.ApplyResources(labelDensityUnit, "labelDensityUnit");
            labelDensityUnit.Name = "labelDensityUnit";
            // 
            // textBoxDensityValue
            // 
            textBoxDensityValue.AllowDecimal = true;
            textBoxDensityValue.AllowNegative = false;
            textBoxDensityValue.AutoValidate = AutoValidate.EnablePreventFocusChange;
            textBoxDensityValue.CheckPrecision = false;
            resources.ApplyResources(textBoxDensityValue, "textBoxDensityValue");
            textBoxDensityValue.Maximum = new decimal(new int[] {1000000, 0, 0, 0});
            textBoxDensityValue.Minimum = new decimal(new int[] {1000000, 0, 0, -2147483648});
            textBoxDensityValue.Name = "textBoxDensityValue";
            textBoxDensityValue.NumericPrecision = 8;
            textBoxDensityValue.NumericScaleOnFocus = 2;
            textBoxDensityValue.NumericScaleOnLostFocus = 2;
            textBoxDensityValue.NumericValue = null;
            // 
            // labelDensity
            // 
            resources.ApplyResources(labelDensity, "labelDensity");
            labelDensity.Name = "labelDensity";
            // 
            // comboBoxDensity
            // 
            comboBoxDensity.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxDensity.FormattingEnabled = true;
            resources.ApplyResources(comboBoxDensity, "comboBoxDensity");
            comboBoxDensity.Name = "comboBoxDensity";
            // 
            // comboBoxGravity
            // 
            comboBoxGravity.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxGravity.FormattingEnabled = true;
            resources.ApplyResources(comboBoxGravity, "comboBoxGravity");
            comboBoxGravity.Name = "comboBoxGravity";
            // 
            // labelGravity
            // 
            resources.ApplyResources(labelGravity, "labelGravity");
            labelGravity.Name = "labelGravity";
            // 
            // labelGravityUnit
            // 
            resources.ApplyResources(labelGravityUnit, "labelGravityUnit");
            labelGravityUnit.Name = "labelGravityUnit";
            // 
            // panelGravity
            // 
            panelGravity.Controls.Add(checkBoxUseToc);
            panelGravity.Controls.Add(labelAltitudeUnit);
            panelGravity.Controls.Add(labelLatitudeUnit);
            panelGravity.Controls.Add(textBoxAltitudeValue);
            panelGravity.Controls.Add(textBoxLatitudeValue);
            panelGravity.Controls.Add(labelAltitude);
            panelGravity.Controls.Add(labelLatitude);
            resources.ApplyResources(panelGravity, "panelGravity");
            panelGravity.Name = "panelGravity";
            // 
            // checkBoxUseToc
            // 
            resources.ApplyResources(checkBoxUseToc, "checkBoxUseToc");
            checkBoxUseToc.Name = "checkBoxUseToc";
            checkBoxUseToc.UseVisualStyleBackColor = true;
            // 
            // labelAltitudeUnit
            // 
            resources.ApplyResources(labelAltitudeUnit, "labelAltitudeUnit");
            labelAltitudeUnit.Name = "labelAltitudeUnit";
            // 
            // labelLatitudeUnit
            // 
            resources.ApplyResources(labelLatitudeUnit, "labelLatitudeUnit");
            labelLatitudeUnit.Name = "labelLatitudeUnit";
            // 
            // textBoxAltitudeValue
            // 
            textBoxAltitudeValue.AllowDecimal = true;
            textBoxAltitudeValue.AllowNegative = false;
            textBoxAltitudeValue.AutoValidate = AutoValidate.EnablePreventFocusChange;
            textBoxAltitudeValue.CheckPrecision = false;
            resources.ApplyResources(textBoxAltitudeValue, "textBoxAltitudeValue");
            textBoxAltitudeValue.Maximum = new decimal(new int[] {1000000, 0, 0, 0});
            textBoxAltitudeValue.Minimum = new decimal(new int[] {1000000, 0, 0, -2147483648});
            textBoxAltitudeValue.Name = "textBoxAltitudeValue";
            textBoxAltitudeValue.NumericPrecision = 8;
            textBoxAltitudeValue.NumericScaleOnFocus = 2;
            textBoxAltitudeValue.NumericScaleOnLostFocus = 2;
            textBoxAltitudeValue.NumericValue = null;
            // 
            // textBoxLatitudeValue
            // 
            textBoxLatitudeValue.AllowDecimal = true;
            textBoxLatitudeValue.AllowNegative = false;
            textBoxLatitudeValue.AutoValidate = AutoValidate.EnablePreventFocusChange;
            textBoxLatitudeValue.CheckPrecision = false;
            resources.ApplyResources(textBoxLatitudeValue, "textBoxLatitudeValue");
            textBoxLatitudeValue.Maximum = new decimal(new int[] {1000000, 0, 0, 0});
            textBoxLatitudeValue.Minimum = new decimal(new int[] {1000000, 0, 0, -2147483648});
            textBoxLatitudeValue.Name = "textBoxLatitudeValue";
            textBoxLatitudeValue.NumericPrecision = 8;
            textBoxLatitudeValue.NumericScaleOnFocus = 2;
            textBoxLatitudeValue.NumericScaleOnLostFocus = 2;
            textBoxLatitudeValue.NumericValue = null;
            // 
            // labelAltitude
            // 
            resources.ApplyResources(labelAltitude, "labelAltitude");
            labelAltitude.Name = "labelAltitude";
            // 
            // labelLatitude
            // 
            resources.ApplyResources(labelLatitude, "labelLatitude");
            labelLatitude.Name = "labelLatitude";
            // 
            // groupBoxGravity
            // 
            groupBoxGravity.Controls.Add(panelGravity);
            groupBoxGravity.Controls.Add(labelGravityUnit);
            groupBoxGravity.Controls.Add(textBoxGravityValue);
            groupBoxGravity.Controls.Add(labelGravity);
            groupBoxGravity.Controls.Add(comboBoxGravity);
            resources.ApplyResources(groupBoxGravity, "groupBoxGravity");
            groupBoxGravity.Name = "groupBoxGravity";
            groupBoxGravity.TabStop = false;
            // 
            // textBoxGravityValue
            // 
            textBoxGravityValue.AllowDecimal = true;
            textBoxGravityValue.AllowNegative = false;
            textBoxGravityValue.AutoValidate = AutoValidate.EnablePreventFocusChange;
            textBoxGravityValue.CheckPrecision = false;
            resources.ApplyResources(textBoxGravityValue, "textBoxGravityValue");
            textBoxGravityValue.Maximum = new decimal(new int[] {1000000, 0, 0, 0});
            textBoxGravityValue.Minimum = new decimal(new int[] {1000000, 0, 0, -2147483648});
            textBoxGravityValue.Name = "textBoxGravityValue";
            textBoxGravityValue.NumericPrecision = 8;
            textBoxGravityValue.NumericScaleOnFocus = 2;
            textBoxGravityValue.NumericScaleOnLostFocus = 2;
            textBoxGravityValue.NumericValue = null;
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Controls.Add(groupBoxGravity);
            flowLayoutPanel1.Controls.Add(groupBoxDensity);
            flowLayoutPanel1.Controls.Add(panel1);
            resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // panel1
            // 
            panel1.Controls.Add(checkBoxDiverHubBaroComp);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // checkBoxDiverHubBaroComp
            // 
            resources.ApplyResources(checkBoxDiverHubBaroComp, "checkBoxDiverHubBaroComp");
            checkBoxDiverHubBaroComp.Name = "checkBoxDiverHubBaroComp";
            checkBoxDiverHubBaroComp.UseVisualStyleBackColor = true;
            checkBoxDiverHubBaroComp.CheckedChanged +=
                CheckBoxDiverHubBaroComp_CheckedChanged;
            // 
            // UserControlGravityAndWaterDensitySettings
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(flowLayoutPanel1);
            Name = "UserControlGravityAndWaterDensitySettings";
            Load +=
                GravityAndWaterDensitySettings_Load;
            groupBoxDensity.ResumeLayout(false);
            groupBoxDensity.PerformLayout();
            panelGravity.ResumeLayout(false);
            panelGravity.PerformLayout();
            groupBoxGravity.ResumeLayout(false);
            groupBoxGravity.PerformLayout();
            flowLayoutPanel1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }



        #endregion

        private GroupBox groupBoxDensity;
        private Label labelDensityDescription;
        private Label labelDensityUnit;
        private NumericTextBox textBoxDensityValue;
        private Label labelDensity;
        private ComboBox comboBoxDensity;
        private ComboBox comboBoxGravity;
        private Label labelGravity;
        private NumericTextBox textBoxGravityValue;
        private Label labelGravityUnit;
        private Panel panelGravity;
        private Label labelAltitudeUnit;
        private Label labelLatitudeUnit;
        private NumericTextBox textBoxAltitudeValue;
        private NumericTextBox textBoxLatitudeValue;
        private Label labelAltitude;
        private Label labelLatitude;
        private GroupBox groupBoxGravity;
        private FlowLayoutPanel flowLayoutPanel1;
        private CheckBox checkBoxUseToc;
        private Panel panel1;
        private CheckBox checkBoxDiverHubBaroComp;
    }
}
