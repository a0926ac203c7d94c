namespace DiverOffice.Gui
{
    partial class FormCalibration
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

		#region Código generado por el Diseñador de Windows Forms

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCalibration));
			this.checkBoxSolution5Point000 = new System.Windows.Forms.CheckBox();
			this.checkBoxSolution12Point88 = new System.Windows.Forms.CheckBox();
			this.checkBoxSolution80Point00 = new System.Windows.Forms.CheckBox();
			this.checkBoxSolution1Point413 = new System.Windows.Forms.CheckBox();
			this.buttonCalibrate = new System.Windows.Forms.Button();
			this.labelSelectSolutions = new System.Windows.Forms.Label();
			this.progressBarCalibrating = new System.Windows.Forms.ProgressBar();
			this.buttonClose = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.groupBoxFactorySettings = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.radioButtonFactorySettings = new System.Windows.Forms.RadioButton();
			this.groupBoxUserCalibration = new System.Windows.Forms.GroupBox();
			this.radioButtonUserCalibration = new System.Windows.Forms.RadioButton();
			this.labelProgressMessage = new System.Windows.Forms.Label();
			this.groupBoxFactorySettings.SuspendLayout();
			this.groupBoxUserCalibration.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkBoxSolution5Point000
			// 
			resources.ApplyResources(this.checkBoxSolution5Point000, "checkBoxSolution5Point000");
			this.checkBoxSolution5Point000.Name = "checkBoxSolution5Point000";
			// 
			// checkBoxSolution12Point88
			// 
			resources.ApplyResources(this.checkBoxSolution12Point88, "checkBoxSolution12Point88");
			this.checkBoxSolution12Point88.Name = "checkBoxSolution12Point88";
			// 
			// checkBoxSolution80Point00
			// 
			resources.ApplyResources(this.checkBoxSolution80Point00, "checkBoxSolution80Point00");
			this.checkBoxSolution80Point00.Name = "checkBoxSolution80Point00";
			// 
			// checkBoxSolution1Point413
			// 
			resources.ApplyResources(this.checkBoxSolution1Point413, "checkBoxSolution1Point413");
			this.checkBoxSolution1Point413.Name = "checkBoxSolution1Point413";
			// 
			// buttonCalibrate
			// 
			resources.ApplyResources(this.buttonCalibrate, "buttonCalibrate");
			this.buttonCalibrate.Name = "buttonCalibrate";
			this.buttonCalibrate.Click += new System.EventHandler(this.ButtonCalibrate_Click);
			// 
			// labelSelectSolutions
			// 
			resources.ApplyResources(this.labelSelectSolutions, "labelSelectSolutions");
			this.labelSelectSolutions.Name = "labelSelectSolutions";
			// 
			// progressBarCalibrating
			// 
			resources.ApplyResources(this.progressBarCalibrating, "progressBarCalibrating");
			this.progressBarCalibrating.Name = "progressBarCalibrating";
			// 
			// buttonClose
			// 
			resources.ApplyResources(this.buttonClose, "buttonClose");
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.ButtonClose_Click);
			// 
			// buttonHelp
			// 
			resources.ApplyResources(this.buttonHelp, "buttonHelp");
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.ButtonHelp_Click);
			// 
			// groupBoxFactorySettings
			// 
			this.groupBoxFactorySettings.Controls.Add(this.label1);
			this.groupBoxFactorySettings.Controls.Add(this.radioButtonFactorySettings);
			resources.ApplyResources(this.groupBoxFactorySettings, "groupBoxFactorySettings");
			this.groupBoxFactorySettings.Name = "groupBoxFactorySettings";
			this.groupBoxFactorySettings.TabStop = false;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// radioButtonFactorySettings
			// 
			resources.ApplyResources(this.radioButtonFactorySettings, "radioButtonFactorySettings");
			this.radioButtonFactorySettings.Name = "radioButtonFactorySettings";
			this.radioButtonFactorySettings.TabStop = true;
			this.radioButtonFactorySettings.UseVisualStyleBackColor = true;
			this.radioButtonFactorySettings.CheckedChanged += new System.EventHandler(this.RadioButtonFactorySettings_CheckedChanged);
			// 
			// groupBoxUserCalibration
			// 
			this.groupBoxUserCalibration.Controls.Add(this.checkBoxSolution1Point413);
			this.groupBoxUserCalibration.Controls.Add(this.checkBoxSolution80Point00);
			this.groupBoxUserCalibration.Controls.Add(this.checkBoxSolution12Point88);
			this.groupBoxUserCalibration.Controls.Add(this.checkBoxSolution5Point000);
			this.groupBoxUserCalibration.Controls.Add(this.radioButtonUserCalibration);
			resources.ApplyResources(this.groupBoxUserCalibration, "groupBoxUserCalibration");
			this.groupBoxUserCalibration.Name = "groupBoxUserCalibration";
			this.groupBoxUserCalibration.TabStop = false;
			// 
			// radioButtonUserCalibration
			// 
			resources.ApplyResources(this.radioButtonUserCalibration, "radioButtonUserCalibration");
			this.radioButtonUserCalibration.Checked = true;
			this.radioButtonUserCalibration.Name = "radioButtonUserCalibration";
			this.radioButtonUserCalibration.TabStop = true;
			this.radioButtonUserCalibration.UseVisualStyleBackColor = true;
			this.radioButtonUserCalibration.CheckedChanged += new System.EventHandler(this.RadioButtonUserCalibration_CheckedChanged);
			// 
			// labelProgressMessage
			// 
			resources.ApplyResources(this.labelProgressMessage, "labelProgressMessage");
			this.labelProgressMessage.Name = "labelProgressMessage";
			// 
			// FormCalibration
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.buttonClose;
			this.Controls.Add(this.labelProgressMessage);
			this.Controls.Add(this.groupBoxFactorySettings);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonCalibrate);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.groupBoxUserCalibration);
			this.Controls.Add(this.progressBarCalibrating);
			this.Controls.Add(this.labelSelectSolutions);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "FormCalibration";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCalibration_FormClosing);
			this.Load += new System.EventHandler(this.FormCalibration_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormCalibration_KeyDown);
			this.groupBoxFactorySettings.ResumeLayout(false);
			this.groupBoxFactorySettings.PerformLayout();
			this.groupBoxUserCalibration.ResumeLayout(false);
			this.groupBoxUserCalibration.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

		#endregion
		private System.Windows.Forms.CheckBox checkBoxSolution5Point000;
        private System.Windows.Forms.CheckBox checkBoxSolution12Point88;
        private System.Windows.Forms.CheckBox checkBoxSolution80Point00;
        private System.Windows.Forms.CheckBox checkBoxSolution1Point413;
        private System.Windows.Forms.Button buttonCalibrate;
        private System.Windows.Forms.Label labelSelectSolutions;
        private System.Windows.Forms.ProgressBar progressBarCalibrating;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.GroupBox groupBoxFactorySettings;
        private System.Windows.Forms.GroupBox groupBoxUserCalibration;
        private System.Windows.Forms.RadioButton radioButtonFactorySettings;
        private System.Windows.Forms.RadioButton radioButtonUserCalibration;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelProgressMessage;
    }
}
