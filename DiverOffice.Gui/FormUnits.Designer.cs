namespace DiverOffice.Gui
{
    partial class FormUnits
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label labelLength;
        private System.Windows.Forms.ComboBox comboBoxLength;
        private System.Windows.Forms.ComboBox comboBoxPressure;
        private System.Windows.Forms.Label labelPressure;
        private System.Windows.Forms.ComboBox comboBoxTemperature;
        private System.Windows.Forms.Label labelTemperature;
        private System.Windows.Forms.Label labelAltitude;
        private System.Windows.Forms.ComboBox comboBoxAltitude;
         private System.Windows.Forms.Panel panelPrecipEvapo;
        private System.Windows.Forms.ComboBox comboBoxFlowVelocity;
        private System.Windows.Forms.Label labelPrecipEvapo;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.ComboBox comboBoxConductivity;
        private System.Windows.Forms.Label labelConductivity;
        private System.Windows.Forms.Panel panelCoreUnits;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( FormUnits ) );
            this.labelLength = new System.Windows.Forms.Label();
            this.comboBoxLength = new System.Windows.Forms.ComboBox();
            this.comboBoxPressure = new System.Windows.Forms.ComboBox();
            this.labelPressure = new System.Windows.Forms.Label();
            this.comboBoxTemperature = new System.Windows.Forms.ComboBox();
            this.labelTemperature = new System.Windows.Forms.Label();
            this.labelAltitude = new System.Windows.Forms.Label();
            this.comboBoxAltitude = new System.Windows.Forms.ComboBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.panelPrecipEvapo = new System.Windows.Forms.Panel();
            this.comboBoxFlowVelocity = new System.Windows.Forms.ComboBox();
            this.labelPrecipEvapo = new System.Windows.Forms.Label();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.comboBoxConductivity = new System.Windows.Forms.ComboBox();
            this.labelConductivity = new System.Windows.Forms.Label();
            this.panelCoreUnits = new System.Windows.Forms.Panel();
            this.panelPrecipEvapo.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.panelCoreUnits.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelLength
            // 
            resources.ApplyResources( this.labelLength, "labelLength" );
            this.labelLength.Name = "labelLength";
            // 
            // comboBoxLength
            // 
            resources.ApplyResources( this.comboBoxLength, "comboBoxLength" );
            this.comboBoxLength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLength.Name = "comboBoxLength";
            // 
            // comboBoxPressure
            // 
            resources.ApplyResources( this.comboBoxPressure, "comboBoxPressure" );
            this.comboBoxPressure.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPressure.Name = "comboBoxPressure";
            this.comboBoxPressure.SelectedIndexChanged += new System.EventHandler( this.ComboBoxPressure_SelectedIndexChanged );
            // 
            // labelPressure
            // 
            resources.ApplyResources( this.labelPressure, "labelPressure" );
            this.labelPressure.Name = "labelPressure";
            // 
            // comboBoxTemperature
            // 
            resources.ApplyResources( this.comboBoxTemperature, "comboBoxTemperature" );
            this.comboBoxTemperature.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTemperature.Name = "comboBoxTemperature";
            // 
            // labelTemperature
            // 
            resources.ApplyResources( this.labelTemperature, "labelTemperature" );
            this.labelTemperature.Name = "labelTemperature";
            // 
            // labelAltitude
            // 
            resources.ApplyResources( this.labelAltitude, "labelAltitude" );
            this.labelAltitude.Name = "labelAltitude";
            // 
            // comboBoxAltitude
            // 
            resources.ApplyResources( this.comboBoxAltitude, "comboBoxAltitude" );
            this.comboBoxAltitude.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAltitude.Name = "comboBoxAltitude";
            // 
            // buttonSave
            // 
            resources.ApplyResources( this.buttonSave, "buttonSave" );
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Click += new System.EventHandler( this.ButtonSave_Click );
            // 
            // buttonCancel
            // 
            resources.ApplyResources( this.buttonCancel, "buttonCancel" );
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler( this.ButtonClose_Click );
            // 
            // buttonHelp
            // 
            resources.ApplyResources( this.buttonHelp, "buttonHelp" );
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler( this.ButtonHelp_Click );
            // 
            // panelPrecipEvapo
            // 
            resources.ApplyResources( this.panelPrecipEvapo, "panelPrecipEvapo" );
            this.panelPrecipEvapo.Controls.Add( this.comboBoxFlowVelocity );
            this.panelPrecipEvapo.Controls.Add( this.labelPrecipEvapo );
            this.panelPrecipEvapo.Name = "panelPrecipEvapo";
            // 
            // comboBoxFlowVelocity
            // 
            resources.ApplyResources( this.comboBoxFlowVelocity, "comboBoxFlowVelocity" );
            this.comboBoxFlowVelocity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFlowVelocity.FormattingEnabled = true;
            this.comboBoxFlowVelocity.Name = "comboBoxFlowVelocity";
            // 
            // labelPrecipEvapo
            // 
            resources.ApplyResources( this.labelPrecipEvapo, "labelPrecipEvapo" );
            this.labelPrecipEvapo.Name = "labelPrecipEvapo";
            // 
            // panelButtons
            // 
            resources.ApplyResources( this.panelButtons, "panelButtons" );
            this.panelButtons.Controls.Add( this.buttonHelp );
            this.panelButtons.Controls.Add( this.buttonCancel );
            this.panelButtons.Controls.Add( this.buttonSave );
            this.panelButtons.Name = "panelButtons";
            // 
            // comboBoxConductivity
            // 
            resources.ApplyResources( this.comboBoxConductivity, "comboBoxConductivity" );
            this.comboBoxConductivity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConductivity.Name = "comboBoxConductivity";
            // 
            // labelConductivity
            // 
            resources.ApplyResources( this.labelConductivity, "labelConductivity" );
            this.labelConductivity.Name = "labelConductivity";
            // 
            // panelCoreUnits
            // 
            resources.ApplyResources( this.panelCoreUnits, "panelCoreUnits" );
            this.panelCoreUnits.Controls.Add( this.comboBoxConductivity );
            this.panelCoreUnits.Controls.Add( this.labelConductivity );
            this.panelCoreUnits.Controls.Add( this.comboBoxAltitude );
            this.panelCoreUnits.Controls.Add( this.labelAltitude );
            this.panelCoreUnits.Controls.Add( this.comboBoxTemperature );
            this.panelCoreUnits.Controls.Add( this.labelTemperature );
            this.panelCoreUnits.Controls.Add( this.comboBoxPressure );
            this.panelCoreUnits.Controls.Add( this.labelPressure );
            this.panelCoreUnits.Controls.Add( this.comboBoxLength );
            this.panelCoreUnits.Controls.Add( this.labelLength );
            this.panelCoreUnits.Name = "panelCoreUnits";
            // 
            // FormUnits
            // 
            this.AcceptButton = this.buttonSave;
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add( this.panelButtons );
            this.Controls.Add( this.panelPrecipEvapo );
            this.Controls.Add( this.panelCoreUnits );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FormUnits";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.FormUnits_FormClosing );
            this.Load += new System.EventHandler( this.FormUnits_Load );
            this.KeyDown += new System.Windows.Forms.KeyEventHandler( this.FormUnits_KeyDown );
            this.panelPrecipEvapo.ResumeLayout( false );
            this.panelPrecipEvapo.PerformLayout();
            this.panelButtons.ResumeLayout( false );
            this.panelCoreUnits.ResumeLayout( false );
            this.panelCoreUnits.PerformLayout();
            this.ResumeLayout( false );

        }
        #endregion
    }
}
