namespace DiverOffice.Gui
{
    partial class FormDefaultBaroCompensationOption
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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDefaultBaroCompensationOption));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.cboboxBarometerLocation = new System.Windows.Forms.ComboBox();
            this.labelLSBaroLocation = new System.Windows.Forms.Label();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.checkBoxApplyToExistingLocations = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelButtons.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.ButtonApply_Click);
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
            // panelButtons
            // 
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Controls.Add(this.cboboxBarometerLocation);
            this.panelButtons.Controls.Add(this.labelLSBaroLocation);
            this.panelButtons.Controls.Add(this.checkBoxApplyToExistingLocations);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonApply);
            this.panelButtons.Name = "panelButtons";
            // 
            // checkBoxApplyToExistingLocations
            // 
            resources.ApplyResources(this.checkBoxApplyToExistingLocations, "checkBoxApplyToExistingLocations");
            this.checkBoxApplyToExistingLocations.Name = "checkBoxApplyToExistingLocations";
            this.checkBoxApplyToExistingLocations.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.panelButtons);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // FormDefaultBaroCompensationOption
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormDefaultBaroCompensationOption";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormDefaultBaroCompensationOption_Load);
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.ComboBox cboboxBarometerLocation;
        private System.Windows.Forms.Label labelLSBaroLocation;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.CheckBox checkBoxApplyToExistingLocations;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
    }
}
