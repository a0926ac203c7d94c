namespace DiverOffice.Gui
{
    partial class FormPumpingTest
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPumpingTest));
            this.labelDisplayName = new System.Windows.Forms.Label();
            this.textBoxDisplayName = new System.Windows.Forms.TextBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelBaseSampleRate = new System.Windows.Forms.Label();
            this.comboBoxSampleRateUnit = new System.Windows.Forms.ComboBox();
            this.labelSamplesLeftValue = new System.Windows.Forms.Label();
            this.labelSamplesLeft = new System.Windows.Forms.Label();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.comboBoxPumpTestList = new System.Windows.Forms.ComboBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.GroupBoxPumpTestList = new System.Windows.Forms.GroupBox();
            this.panelIconButtons = new System.Windows.Forms.Panel();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.methodEditorSteps = new DiverOffice.Gui.Controls.MethodEditor();
            this.textBoxSampleRateValue = new DiverOffice.Gui.Controls.NumericTextBox();
            this.GroupBoxPumpTestList.SuspendLayout();
            this.panelIconButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelDisplayName
            // 
            resources.ApplyResources(this.labelDisplayName, "labelDisplayName");
            this.labelDisplayName.Name = "labelDisplayName";
            // 
            // textBoxDisplayName
            // 
            resources.ApplyResources(this.textBoxDisplayName, "textBoxDisplayName");
            this.textBoxDisplayName.Name = "textBoxDisplayName";
            this.textBoxDisplayName.TextChanged += new System.EventHandler(this.TextBoxDisplayName_TextChanged);
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            // 
            // textBoxDescription
            // 
            resources.ApplyResources(this.textBoxDescription, "textBoxDescription");
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.TextChanged += new System.EventHandler(this.TextBoxDescription_TextChanged);
            // 
            // labelBaseSampleRate
            // 
            resources.ApplyResources(this.labelBaseSampleRate, "labelBaseSampleRate");
            this.labelBaseSampleRate.Name = "labelBaseSampleRate";
            // 
            // comboBoxSampleRateUnit
            // 
            this.comboBoxSampleRateUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxSampleRateUnit, "comboBoxSampleRateUnit");
            this.comboBoxSampleRateUnit.Items.AddRange(new object[] {
            resources.GetString("comboBoxSampleRateUnit.Items"),
            resources.GetString("comboBoxSampleRateUnit.Items1"),
            resources.GetString("comboBoxSampleRateUnit.Items2"),
            resources.GetString("comboBoxSampleRateUnit.Items3")});
            this.comboBoxSampleRateUnit.Name = "comboBoxSampleRateUnit";
            this.comboBoxSampleRateUnit.SelectedIndexChanged += new System.EventHandler(this.ComboBoxSampleRateUnit_SelectedIndexChanged);
            // 
            // labelSamplesLeftValue
            // 
            resources.ApplyResources(this.labelSamplesLeftValue, "labelSamplesLeftValue");
            this.labelSamplesLeftValue.Name = "labelSamplesLeftValue";
            this.labelSamplesLeftValue.TextChanged += new System.EventHandler(this.LabelSamplesLeftValue_TextChanged);
            // 
            // labelSamplesLeft
            // 
            resources.ApplyResources(this.labelSamplesLeft, "labelSamplesLeft");
            this.labelSamplesLeft.Name = "labelSamplesLeft";
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.Name = "buttonSave";
            this.toolTip1.SetToolTip(this.buttonSave, resources.GetString("buttonSave.ToolTip"));
            this.buttonSave.Click += new System.EventHandler(this.ButtonSave_Click);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.toolTip1.SetToolTip(this.buttonClose, resources.GetString("buttonClose.ToolTip"));
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // comboBoxPumpTestList
            // 
            this.comboBoxPumpTestList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPumpTestList.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxPumpTestList, "comboBoxPumpTestList");
            this.comboBoxPumpTestList.Name = "comboBoxPumpTestList";
            this.comboBoxPumpTestList.SelectedIndexChanged += new System.EventHandler(this.ComboBoxPumpTestList_SelectedIndexChanged);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.toolTip1.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // GroupBoxPumpTestList
            // 
            this.GroupBoxPumpTestList.Controls.Add(this.panelIconButtons);
            this.GroupBoxPumpTestList.Controls.Add(this.comboBoxPumpTestList);
            resources.ApplyResources(this.GroupBoxPumpTestList, "GroupBoxPumpTestList");
            this.GroupBoxPumpTestList.Name = "GroupBoxPumpTestList";
            this.GroupBoxPumpTestList.TabStop = false;
            // 
            // panelIconButtons
            // 
            this.panelIconButtons.Controls.Add(this.buttonDelete);
            this.panelIconButtons.Controls.Add(this.buttonEdit);
            this.panelIconButtons.Controls.Add(this.buttonAdd);
            resources.ApplyResources(this.panelIconButtons, "panelIconButtons");
            this.panelIconButtons.Name = "panelIconButtons";
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.ButtonDelete_Click);
            // 
            // buttonEdit
            // 
            resources.ApplyResources(this.buttonEdit, "buttonEdit");
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.ButtonEdit_Click);
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.toolTip1.SetToolTip(this.buttonHelp, resources.GetString("buttonHelp.ToolTip"));
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.ButtonHelp_Click);
            // 
            // methodEditorSteps
            // 
            this.methodEditorSteps.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.methodEditorSteps, "methodEditorSteps");
            this.methodEditorSteps.Name = "methodEditorSteps";
            this.methodEditorSteps.NumberOfRows = 10;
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
            this.textBoxSampleRateValue.NumericScaleOnFocus = 2;
            this.textBoxSampleRateValue.NumericScaleOnLostFocus = 2;
            this.textBoxSampleRateValue.NumericValue = null;
            this.textBoxSampleRateValue.NumericValueChanged += new System.EventHandler(this.TextBoxSampleRateValue_TextChanged);
            this.textBoxSampleRateValue.TextChanged += new System.EventHandler(this.TextBoxSampleRateValue_TextChanged);
            // 
            // FormPumpingTest
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.labelSamplesLeftValue);
            this.Controls.Add(this.labelSamplesLeft);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.methodEditorSteps);
            this.Controls.Add(this.comboBoxSampleRateUnit);
            this.Controls.Add(this.textBoxSampleRateValue);
            this.Controls.Add(this.labelBaseSampleRate);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.textBoxDisplayName);
            this.Controls.Add(this.labelDisplayName);
            this.Controls.Add(this.GroupBoxPumpTestList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FormPumpingTest";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMethodInfo_FormClosing);
            this.Load += new System.EventHandler(this.FormMethodInfo_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMethodInfo_KeyDown);
            this.GroupBoxPumpTestList.ResumeLayout(false);
            this.panelIconButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelDisplayName;
        private System.Windows.Forms.TextBox textBoxDisplayName;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label labelBaseSampleRate;
        private DiverOffice.Gui.Controls.NumericTextBox textBoxSampleRateValue;
        private System.Windows.Forms.ComboBox comboBoxSampleRateUnit;
        private System.Windows.Forms.Label labelSamplesLeftValue;
        private System.Windows.Forms.Label labelSamplesLeft;
        private System.Windows.Forms.Button buttonSave;
        private Controls.MethodEditor methodEditorSteps;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.ComboBox comboBoxPumpTestList;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox GroupBoxPumpTestList;
        private System.Windows.Forms.Panel panelIconButtons;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
