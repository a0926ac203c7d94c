namespace DiverOffice.Gui.Controls
{
	partial class UserControlProject
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				this.comboBoxVerticalReferenceDatum.SelectedValueChanged -= new System.EventHandler(this.ComboBoxVerticalReferenceDatum_SelectedValueChanged);
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlProject));
			this.comboBoxVerticalReferenceDatum = new System.Windows.Forms.ComboBox();
			this.groupBoxDefaultExportSettings = new System.Windows.Forms.GroupBox();
			this.labelFileType = new System.Windows.Forms.Label();
			this.panelXlsxFile = new System.Windows.Forms.Panel();
			this.checkboxXLSX = new System.Windows.Forms.CheckBox();
			this.panelNitgFile = new System.Windows.Forms.Panel();
			this.checkBoxNITG = new System.Windows.Forms.CheckBox();
			this.checkBoxCSV = new System.Windows.Forms.CheckBox();
			this.panelCSVfile = new System.Windows.Forms.Panel();
			this.checkBoxMON = new System.Windows.Forms.CheckBox();
			this.panelMONfile = new System.Windows.Forms.Panel();
			this.labelXlsxColumns = new System.Windows.Forms.Label();
			this.buttonEditExportSettings = new System.Windows.Forms.Button();
			this.checkBoxDAT = new System.Windows.Forms.CheckBox();
			this.comboBoxNameFormat3 = new System.Windows.Forms.ComboBox();
			this.comboBoxNameFormat2 = new System.Windows.Forms.ComboBox();
			this.comboBoxNameFormat1 = new System.Windows.Forms.ComboBox();
			this.labelFileNameFormat = new System.Windows.Forms.Label();
			this.checkBoxAutoExport = new System.Windows.Forms.CheckBox();
			this.panelDATfile = new System.Windows.Forms.Panel();
			this.textBoxProjectFolder = new System.Windows.Forms.TextBox();
			this.imageListFolder = new System.Windows.Forms.ImageList(this.components);
			this.labelVerticalReferenceDatum = new System.Windows.Forms.Label();
			this.labelProjectFolder = new System.Windows.Forms.Label();
			this.labelProjectName = new System.Windows.Forms.Label();
			this.folderBrowserDialogProjectFolder = new System.Windows.Forms.FolderBrowserDialog();
			this.labelProjectSettings = new System.Windows.Forms.Label();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.radioButtonSystemTime = new System.Windows.Forms.RadioButton();
			this.radioButtonWinterTime = new System.Windows.Forms.RadioButton();
			this.radioButtonSummerTime = new System.Windows.Forms.RadioButton();
			this.buttonBrowseProjectFolder = new System.Windows.Forms.Button();
			this.radioButtonUTC = new System.Windows.Forms.RadioButton();
			this.groupBoxDayLightSavingTimeSettings = new System.Windows.Forms.GroupBox();
			this.labelDiverHubProjectName = new System.Windows.Forms.Label();
			this.textBoxDiverHubProjectName = new System.Windows.Forms.TextBox();
			this.panelDiverHub = new System.Windows.Forms.Panel();
			this.groupBoxMergeTimeSeries = new System.Windows.Forms.GroupBox();
			this.radioButtonAutoMergeTimeSeries = new System.Windows.Forms.RadioButton();
			this.radioButtonManualMergeTimeSeries = new System.Windows.Forms.RadioButton();
			this.groupBoxDefaultExportSettings.SuspendLayout();
			this.panelXlsxFile.SuspendLayout();
			this.panelNitgFile.SuspendLayout();
			this.groupBoxDayLightSavingTimeSettings.SuspendLayout();
			this.panelDiverHub.SuspendLayout();
			this.groupBoxMergeTimeSeries.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboBoxVerticalReferenceDatum
			// 
			this.comboBoxVerticalReferenceDatum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxVerticalReferenceDatum.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxVerticalReferenceDatum, "comboBoxVerticalReferenceDatum");
			this.comboBoxVerticalReferenceDatum.Name = "comboBoxVerticalReferenceDatum";
			this.comboBoxVerticalReferenceDatum.SelectedValueChanged += new System.EventHandler(this.ComboBoxVerticalReferenceDatum_SelectedValueChanged);
			// 
			// groupBoxDefaultExportSettings
			// 
			this.groupBoxDefaultExportSettings.Controls.Add(this.labelFileType);
			this.groupBoxDefaultExportSettings.Controls.Add(this.panelXlsxFile);
			this.groupBoxDefaultExportSettings.Controls.Add(this.panelNitgFile);
			this.groupBoxDefaultExportSettings.Controls.Add(this.checkBoxCSV);
			this.groupBoxDefaultExportSettings.Controls.Add(this.panelCSVfile);
			this.groupBoxDefaultExportSettings.Controls.Add(this.checkBoxMON);
			this.groupBoxDefaultExportSettings.Controls.Add(this.panelMONfile);
			this.groupBoxDefaultExportSettings.Controls.Add(this.labelXlsxColumns);
			this.groupBoxDefaultExportSettings.Controls.Add(this.buttonEditExportSettings);
			this.groupBoxDefaultExportSettings.Controls.Add(this.checkBoxDAT);
			this.groupBoxDefaultExportSettings.Controls.Add(this.comboBoxNameFormat3);
			this.groupBoxDefaultExportSettings.Controls.Add(this.comboBoxNameFormat2);
			this.groupBoxDefaultExportSettings.Controls.Add(this.comboBoxNameFormat1);
			this.groupBoxDefaultExportSettings.Controls.Add(this.labelFileNameFormat);
			this.groupBoxDefaultExportSettings.Controls.Add(this.checkBoxAutoExport);
			this.groupBoxDefaultExportSettings.Controls.Add(this.panelDATfile);
			resources.ApplyResources(this.groupBoxDefaultExportSettings, "groupBoxDefaultExportSettings");
			this.groupBoxDefaultExportSettings.Name = "groupBoxDefaultExportSettings";
			this.groupBoxDefaultExportSettings.TabStop = false;
			// 
			// labelFileType
			// 
			resources.ApplyResources(this.labelFileType, "labelFileType");
			this.labelFileType.Name = "labelFileType";
			// 
			// panelXlsxFile
			// 
			this.panelXlsxFile.Controls.Add(this.checkboxXLSX);
			resources.ApplyResources(this.panelXlsxFile, "panelXlsxFile");
			this.panelXlsxFile.Name = "panelXlsxFile";
			this.toolTip.SetToolTip(this.panelXlsxFile, resources.GetString("panelXlsxFile.ToolTip"));
			this.panelXlsxFile.DoubleClick += new System.EventHandler(this.PanelXlsxFile_DoubleClick);
			// 
			// checkboxXLSX
			// 
			resources.ApplyResources(this.checkboxXLSX, "checkboxXLSX");
			this.checkboxXLSX.Name = "checkboxXLSX";
			this.toolTip.SetToolTip(this.checkboxXLSX, resources.GetString("checkboxXLSX.ToolTip"));
			this.checkboxXLSX.UseVisualStyleBackColor = true;
			// 
			// panelNitgFile
			// 
			this.panelNitgFile.Controls.Add(this.checkBoxNITG);
			resources.ApplyResources(this.panelNitgFile, "panelNitgFile");
			this.panelNitgFile.Name = "panelNitgFile";
			this.toolTip.SetToolTip(this.panelNitgFile, resources.GetString("panelNitgFile.ToolTip"));
			this.panelNitgFile.DoubleClick += new System.EventHandler(this.PanelNitgFile_DoubleClick);
			// 
			// checkBoxNITG
			// 
			resources.ApplyResources(this.checkBoxNITG, "checkBoxNITG");
			this.checkBoxNITG.Name = "checkBoxNITG";
			this.toolTip.SetToolTip(this.checkBoxNITG, resources.GetString("checkBoxNITG.ToolTip"));
			this.checkBoxNITG.UseVisualStyleBackColor = true;
			this.checkBoxNITG.CheckedChanged += new System.EventHandler(this.CheckBoxNITG_CheckedChanged);
			// 
			// checkBoxCSV
			// 
			resources.ApplyResources(this.checkBoxCSV, "checkBoxCSV");
			this.checkBoxCSV.Name = "checkBoxCSV";
			this.toolTip.SetToolTip(this.checkBoxCSV, resources.GetString("checkBoxCSV.ToolTip"));
			this.checkBoxCSV.UseVisualStyleBackColor = true;
			this.checkBoxCSV.CheckedChanged += new System.EventHandler(this.CheckBoxCSV_CheckedChanged);
			// 
			// panelCSVfile
			// 
			resources.ApplyResources(this.panelCSVfile, "panelCSVfile");
			this.panelCSVfile.Name = "panelCSVfile";
			this.toolTip.SetToolTip(this.panelCSVfile, resources.GetString("panelCSVfile.ToolTip"));
			this.panelCSVfile.DoubleClick += new System.EventHandler(this.PanelCSVfile_DoubleClick);
			// 
			// checkBoxMON
			// 
			resources.ApplyResources(this.checkBoxMON, "checkBoxMON");
			this.checkBoxMON.Name = "checkBoxMON";
			this.toolTip.SetToolTip(this.checkBoxMON, resources.GetString("checkBoxMON.ToolTip"));
			this.checkBoxMON.UseVisualStyleBackColor = true;
			this.checkBoxMON.CheckedChanged += new System.EventHandler(this.CheckBoxMON_CheckedChanged);
			// 
			// panelMONfile
			// 
			resources.ApplyResources(this.panelMONfile, "panelMONfile");
			this.panelMONfile.Name = "panelMONfile";
			this.toolTip.SetToolTip(this.panelMONfile, resources.GetString("panelMONfile.ToolTip"));
			this.panelMONfile.DoubleClick += new System.EventHandler(this.PanelMONfile_DoubleClick);
			// 
			// labelXlsxColumns
			// 
			this.labelXlsxColumns.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.labelXlsxColumns, "labelXlsxColumns");
			this.labelXlsxColumns.Name = "labelXlsxColumns";
			// 
			// buttonEditExportSettings
			// 
			resources.ApplyResources(this.buttonEditExportSettings, "buttonEditExportSettings");
			this.buttonEditExportSettings.Name = "buttonEditExportSettings";
			this.buttonEditExportSettings.UseVisualStyleBackColor = true;
			this.buttonEditExportSettings.Click += new System.EventHandler(this.ButtonEditProjectExportSettings_Click);
			// 
			// checkBoxDAT
			// 
			resources.ApplyResources(this.checkBoxDAT, "checkBoxDAT");
			this.checkBoxDAT.Checked = true;
			this.checkBoxDAT.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxDAT.Name = "checkBoxDAT";
			this.toolTip.SetToolTip(this.checkBoxDAT, resources.GetString("checkBoxDAT.ToolTip"));
			this.checkBoxDAT.UseVisualStyleBackColor = true;
			// 
			// comboBoxNameFormat3
			// 
			this.comboBoxNameFormat3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxNameFormat3, "comboBoxNameFormat3");
			this.comboBoxNameFormat3.Items.AddRange(new object[] {
			resources.GetString("comboBoxNameFormat3.Items"),
			resources.GetString("comboBoxNameFormat3.Items1"),
			resources.GetString("comboBoxNameFormat3.Items2"),
			resources.GetString("comboBoxNameFormat3.Items3"),
			resources.GetString("comboBoxNameFormat3.Items4")});
			this.comboBoxNameFormat3.Name = "comboBoxNameFormat3";
			this.comboBoxNameFormat3.SelectedIndexChanged += new System.EventHandler(this.ComboBoxNameFormat3_SelectedIndexChanged);
			// 
			// comboBoxNameFormat2
			// 
			this.comboBoxNameFormat2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxNameFormat2, "comboBoxNameFormat2");
			this.comboBoxNameFormat2.Items.AddRange(new object[] {
			resources.GetString("comboBoxNameFormat2.Items"),
			resources.GetString("comboBoxNameFormat2.Items1"),
			resources.GetString("comboBoxNameFormat2.Items2"),
			resources.GetString("comboBoxNameFormat2.Items3"),
			resources.GetString("comboBoxNameFormat2.Items4")});
			this.comboBoxNameFormat2.Name = "comboBoxNameFormat2";
			this.comboBoxNameFormat2.SelectedIndexChanged += new System.EventHandler(this.ComboBoxNameFormat2_SelectedIndexChanged);
			// 
			// comboBoxNameFormat1
			// 
			this.comboBoxNameFormat1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxNameFormat1, "comboBoxNameFormat1");
			this.comboBoxNameFormat1.Items.AddRange(new object[] {
			resources.GetString("comboBoxNameFormat1.Items"),
			resources.GetString("comboBoxNameFormat1.Items1"),
			resources.GetString("comboBoxNameFormat1.Items2"),
			resources.GetString("comboBoxNameFormat1.Items3"),
			resources.GetString("comboBoxNameFormat1.Items4")});
			this.comboBoxNameFormat1.Name = "comboBoxNameFormat1";
			this.comboBoxNameFormat1.SelectedIndexChanged += new System.EventHandler(this.ComboBoxNameFormat1_SelectedIndexChanged);
			// 
			// labelFileNameFormat
			// 
			resources.ApplyResources(this.labelFileNameFormat, "labelFileNameFormat");
			this.labelFileNameFormat.Name = "labelFileNameFormat";
			// 
			// checkBoxAutoExport
			// 
			resources.ApplyResources(this.checkBoxAutoExport, "checkBoxAutoExport");
			this.checkBoxAutoExport.Name = "checkBoxAutoExport";
			this.checkBoxAutoExport.CheckedChanged += new System.EventHandler(this.CheckBoxAutoExport_CheckedChanged);
			// 
			// panelDATfile
			// 
			resources.ApplyResources(this.panelDATfile, "panelDATfile");
			this.panelDATfile.Name = "panelDATfile";
			this.toolTip.SetToolTip(this.panelDATfile, resources.GetString("panelDATfile.ToolTip"));
			this.panelDATfile.DoubleClick += new System.EventHandler(this.PanelDATfile_DoubleClick);
			// 
			// textBoxProjectFolder
			// 
			resources.ApplyResources(this.textBoxProjectFolder, "textBoxProjectFolder");
			this.textBoxProjectFolder.Name = "textBoxProjectFolder";
			this.textBoxProjectFolder.ReadOnly = true;
			this.textBoxProjectFolder.TextChanged += new System.EventHandler(this.TextBoxProjectFolder_TextChanged);
			this.textBoxProjectFolder.DoubleClick += new System.EventHandler(this.TextBoxProjectFolder_DoubleClick);
			// 
			// imageListFolder
			// 
			this.imageListFolder.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListFolder.ImageStream")));
			this.imageListFolder.TransparentColor = System.Drawing.Color.Magenta;
			this.imageListFolder.Images.SetKeyName(0, "Open Folder.gif");
			// 
			// labelVerticalReferenceDatum
			// 
			resources.ApplyResources(this.labelVerticalReferenceDatum, "labelVerticalReferenceDatum");
			this.labelVerticalReferenceDatum.Name = "labelVerticalReferenceDatum";
			// 
			// labelProjectFolder
			// 
			resources.ApplyResources(this.labelProjectFolder, "labelProjectFolder");
			this.labelProjectFolder.Name = "labelProjectFolder";
			// 
			// labelProjectName
			// 
			resources.ApplyResources(this.labelProjectName, "labelProjectName");
			this.labelProjectName.Name = "labelProjectName";
			// 
			// labelProjectSettings
			// 
			resources.ApplyResources(this.labelProjectSettings, "labelProjectSettings");
			this.labelProjectSettings.Name = "labelProjectSettings";
			// 
			// toolTip
			// 
			this.toolTip.AutoPopDelay = 10000;
			this.toolTip.InitialDelay = 100;
			this.toolTip.ReshowDelay = 100;
			// 
			// radioButtonSystemTime
			// 
			this.radioButtonSystemTime.Checked = true;
			resources.ApplyResources(this.radioButtonSystemTime, "radioButtonSystemTime");
			this.radioButtonSystemTime.Name = "radioButtonSystemTime";
			this.radioButtonSystemTime.TabStop = true;
			this.toolTip.SetToolTip(this.radioButtonSystemTime, resources.GetString("radioButtonSystemTime.ToolTip"));
			this.radioButtonSystemTime.UseVisualStyleBackColor = true;
			this.radioButtonSystemTime.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// radioButtonWinterTime
			// 
			resources.ApplyResources(this.radioButtonWinterTime, "radioButtonWinterTime");
			this.radioButtonWinterTime.Name = "radioButtonWinterTime";
			this.toolTip.SetToolTip(this.radioButtonWinterTime, resources.GetString("radioButtonWinterTime.ToolTip"));
			this.radioButtonWinterTime.UseVisualStyleBackColor = true;
			this.radioButtonWinterTime.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// radioButtonSummerTime
			// 
			resources.ApplyResources(this.radioButtonSummerTime, "radioButtonSummerTime");
			this.radioButtonSummerTime.Name = "radioButtonSummerTime";
			this.toolTip.SetToolTip(this.radioButtonSummerTime, resources.GetString("radioButtonSummerTime.ToolTip"));
			this.radioButtonSummerTime.UseVisualStyleBackColor = true;
			this.radioButtonSummerTime.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// buttonBrowseProjectFolder
			// 
			resources.ApplyResources(this.buttonBrowseProjectFolder, "buttonBrowseProjectFolder");
			this.buttonBrowseProjectFolder.Name = "buttonBrowseProjectFolder";
			this.toolTip.SetToolTip(this.buttonBrowseProjectFolder, resources.GetString("buttonBrowseProjectFolder.ToolTip"));
			this.buttonBrowseProjectFolder.UseVisualStyleBackColor = true;
			this.buttonBrowseProjectFolder.Click += new System.EventHandler(this.ButtonBrowseProjectFolder_Click);
			// 
			// radioButtonUTC
			// 
			resources.ApplyResources(this.radioButtonUTC, "radioButtonUTC");
			this.radioButtonUTC.Name = "radioButtonUTC";
			this.toolTip.SetToolTip(this.radioButtonUTC, resources.GetString("radioButtonUTC.ToolTip"));
			this.radioButtonUTC.UseVisualStyleBackColor = true;
			this.radioButtonUTC.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// groupBoxDayLightSavingTimeSettings
			// 
			this.groupBoxDayLightSavingTimeSettings.Controls.Add(this.radioButtonUTC);
			this.groupBoxDayLightSavingTimeSettings.Controls.Add(this.radioButtonSummerTime);
			this.groupBoxDayLightSavingTimeSettings.Controls.Add(this.radioButtonWinterTime);
			this.groupBoxDayLightSavingTimeSettings.Controls.Add(this.radioButtonSystemTime);
			resources.ApplyResources(this.groupBoxDayLightSavingTimeSettings, "groupBoxDayLightSavingTimeSettings");
			this.groupBoxDayLightSavingTimeSettings.Name = "groupBoxDayLightSavingTimeSettings";
			this.groupBoxDayLightSavingTimeSettings.TabStop = false;
			// 
			// labelDiverHubProjectName
			// 
			resources.ApplyResources(this.labelDiverHubProjectName, "labelDiverHubProjectName");
			this.labelDiverHubProjectName.Name = "labelDiverHubProjectName";
			// 
			// textBoxDiverHubProjectName
			// 
			resources.ApplyResources(this.textBoxDiverHubProjectName, "textBoxDiverHubProjectName");
			this.textBoxDiverHubProjectName.Name = "textBoxDiverHubProjectName";
			this.textBoxDiverHubProjectName.ReadOnly = true;
			this.textBoxDiverHubProjectName.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TextBoxDiverHubProjectName_MouseMove);
			// 
			// panelDiverHub
			// 
			this.panelDiverHub.Controls.Add(this.textBoxDiverHubProjectName);
			this.panelDiverHub.Controls.Add(this.labelDiverHubProjectName);
			resources.ApplyResources(this.panelDiverHub, "panelDiverHub");
			this.panelDiverHub.Name = "panelDiverHub";
			// 
			// groupBoxMergeTimeSeries
			// 
			this.groupBoxMergeTimeSeries.Controls.Add(this.radioButtonAutoMergeTimeSeries);
			this.groupBoxMergeTimeSeries.Controls.Add(this.radioButtonManualMergeTimeSeries);
			resources.ApplyResources(this.groupBoxMergeTimeSeries, "groupBoxMergeTimeSeries");
			this.groupBoxMergeTimeSeries.Name = "groupBoxMergeTimeSeries";
			this.groupBoxMergeTimeSeries.TabStop = false;
			// 
			// radioButtonAutoMergeTimeSeries
			// 
			resources.ApplyResources(this.radioButtonAutoMergeTimeSeries, "radioButtonAutoMergeTimeSeries");
			this.radioButtonAutoMergeTimeSeries.Name = "radioButtonAutoMergeTimeSeries";
			this.radioButtonAutoMergeTimeSeries.UseVisualStyleBackColor = true;
			this.radioButtonAutoMergeTimeSeries.CheckedChanged += new System.EventHandler(this.RadioButtonMergeTimeSeries_CheckedChanged);
			// 
			// radioButtonManualMergeTimeSeries
			// 
			this.radioButtonManualMergeTimeSeries.Checked = true;
			resources.ApplyResources(this.radioButtonManualMergeTimeSeries, "radioButtonManualMergeTimeSeries");
			this.radioButtonManualMergeTimeSeries.Name = "radioButtonManualMergeTimeSeries";
			this.radioButtonManualMergeTimeSeries.TabStop = true;
			this.radioButtonManualMergeTimeSeries.UseVisualStyleBackColor = true;
			this.radioButtonManualMergeTimeSeries.CheckedChanged += new System.EventHandler(this.RadioButtonMergeTimeSeries_CheckedChanged);
			// 
			// UserControlProject
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBoxMergeTimeSeries);
			this.Controls.Add(this.panelDiverHub);
			this.Controls.Add(this.groupBoxDayLightSavingTimeSettings);
			this.Controls.Add(this.labelProjectSettings);
			this.Controls.Add(this.comboBoxVerticalReferenceDatum);
			this.Controls.Add(this.groupBoxDefaultExportSettings);
			this.Controls.Add(this.textBoxProjectFolder);
			this.Controls.Add(this.buttonBrowseProjectFolder);
			this.Controls.Add(this.labelVerticalReferenceDatum);
			this.Controls.Add(this.labelProjectFolder);
			this.Controls.Add(this.labelProjectName);
			this.Name = "UserControlProject";
			this.groupBoxDefaultExportSettings.ResumeLayout(false);
			this.groupBoxDefaultExportSettings.PerformLayout();
			this.panelXlsxFile.ResumeLayout(false);
			this.panelXlsxFile.PerformLayout();
			this.panelNitgFile.ResumeLayout(false);
			this.panelNitgFile.PerformLayout();
			this.groupBoxDayLightSavingTimeSettings.ResumeLayout(false);
			this.panelDiverHub.ResumeLayout(false);
			this.panelDiverHub.PerformLayout();
			this.groupBoxMergeTimeSeries.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.ComboBox comboBoxVerticalReferenceDatum;
		private System.Windows.Forms.GroupBox groupBoxDefaultExportSettings;
		private System.Windows.Forms.CheckBox checkBoxNITG;
		private System.Windows.Forms.CheckBox checkBoxMON;
		private System.Windows.Forms.CheckBox checkBoxCSV;
		private System.Windows.Forms.ComboBox comboBoxNameFormat3;
		private System.Windows.Forms.ComboBox comboBoxNameFormat2;
		private System.Windows.Forms.ComboBox comboBoxNameFormat1;
		private System.Windows.Forms.CheckBox checkBoxAutoExport;
		private System.Windows.Forms.Label labelFileType;
		private System.Windows.Forms.Label labelFileNameFormat;
		private System.Windows.Forms.TextBox textBoxProjectFolder;
		private System.Windows.Forms.Button buttonBrowseProjectFolder;
		private System.Windows.Forms.Label labelVerticalReferenceDatum;
		private System.Windows.Forms.Label labelProjectFolder;
		private System.Windows.Forms.Label labelProjectName;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialogProjectFolder;
		private System.Windows.Forms.Label labelProjectSettings;
		private System.Windows.Forms.ImageList imageListFolder;
		private System.Windows.Forms.CheckBox checkBoxDAT;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.GroupBox groupBoxDayLightSavingTimeSettings;
		private System.Windows.Forms.RadioButton radioButtonSummerTime;
		private System.Windows.Forms.RadioButton radioButtonWinterTime;
		private System.Windows.Forms.RadioButton radioButtonSystemTime;
		private System.Windows.Forms.Panel panelDATfile;
		private System.Windows.Forms.Button buttonEditExportSettings;
		private System.Windows.Forms.CheckBox checkboxXLSX;
		private System.Windows.Forms.Label labelXlsxColumns;
		private System.Windows.Forms.RadioButton radioButtonUTC;
		private System.Windows.Forms.Panel panelMONfile;
		private System.Windows.Forms.Panel panelCSVfile;
		private System.Windows.Forms.Panel panelXlsxFile;
		private System.Windows.Forms.Panel panelNitgFile;
		private System.Windows.Forms.TextBox textBoxDiverHubProjectName;
		private System.Windows.Forms.Label labelDiverHubProjectName;
		private System.Windows.Forms.Panel panelDiverHub;
		private System.Windows.Forms.GroupBox groupBoxMergeTimeSeries;
		private System.Windows.Forms.RadioButton radioButtonAutoMergeTimeSeries;
		private System.Windows.Forms.RadioButton radioButtonManualMergeTimeSeries;
	}
}
