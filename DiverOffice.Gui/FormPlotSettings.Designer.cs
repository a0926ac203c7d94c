namespace DiverOffice.Gui
{
    partial class FormPlotSettings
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPlotSettings));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.checkBoxSetAsDefaultSettings = new System.Windows.Forms.CheckBox();
            this.checkBoxApplytoAll = new System.Windows.Forms.CheckBox();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.checkBoxLegend = new System.Windows.Forms.CheckBox();
            this.comboBoxStyle = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxTopplot = new System.Windows.Forms.GroupBox();
            this.dataGridViewParameters = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumnID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumnParamenter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumnMinimum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumnMaximum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumnUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumnAutoscale = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumnInverted = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewComboBoxColumnStyle = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewButtonColumnColor = new System.Windows.Forms.DataGridViewButtonColumn();
            this.comboBoxTopplotTitlePart3 = new System.Windows.Forms.ComboBox();
            this.comboBoxTopplotTitlePart2 = new System.Windows.Forms.ComboBox();
            this.comboBoxTopplotTitlePart1 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.panelButtons.SuspendLayout();
            this.groupBoxTopplot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewParameters)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.toolTip1.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // panelButtons
            // 
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Controls.Add(this.checkBoxSetAsDefaultSettings);
            this.panelButtons.Controls.Add(this.checkBoxApplytoAll);
            this.panelButtons.Controls.Add(this.buttonHelp);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonApply);
            this.panelButtons.Name = "panelButtons";
            this.toolTip1.SetToolTip(this.panelButtons, resources.GetString("panelButtons.ToolTip"));
            // 
            // checkBoxSetAsDefaultSettings
            // 
            resources.ApplyResources(this.checkBoxSetAsDefaultSettings, "checkBoxSetAsDefaultSettings");
            this.checkBoxSetAsDefaultSettings.Checked = true;
            this.checkBoxSetAsDefaultSettings.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSetAsDefaultSettings.Name = "checkBoxSetAsDefaultSettings";
            this.toolTip1.SetToolTip(this.checkBoxSetAsDefaultSettings, resources.GetString("checkBoxSetAsDefaultSettings.ToolTip"));
            this.checkBoxSetAsDefaultSettings.UseVisualStyleBackColor = true;
            // 
            // checkBoxApplytoAll
            // 
            resources.ApplyResources(this.checkBoxApplytoAll, "checkBoxApplytoAll");
            this.checkBoxApplytoAll.Name = "checkBoxApplytoAll";
            this.toolTip1.SetToolTip(this.checkBoxApplytoAll, resources.GetString("checkBoxApplytoAll.ToolTip"));
            this.checkBoxApplytoAll.UseVisualStyleBackColor = true;
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.toolTip1.SetToolTip(this.buttonHelp, resources.GetString("buttonHelp.ToolTip"));
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.toolTip1.SetToolTip(this.buttonApply, resources.GetString("buttonApply.ToolTip"));
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // checkBoxLegend
            // 
            resources.ApplyResources(this.checkBoxLegend, "checkBoxLegend");
            this.checkBoxLegend.Checked = true;
            this.checkBoxLegend.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxLegend.Name = "checkBoxLegend";
            this.toolTip1.SetToolTip(this.checkBoxLegend, resources.GetString("checkBoxLegend.ToolTip"));
            // 
            // comboBoxStyle
            // 
            resources.ApplyResources(this.comboBoxStyle, "comboBoxStyle");
            this.comboBoxStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStyle.Items.AddRange(new object[] {
            resources.GetString("comboBoxStyle.Items"),
            resources.GetString("comboBoxStyle.Items1")});
            this.comboBoxStyle.Name = "comboBoxStyle";
            this.toolTip1.SetToolTip(this.comboBoxStyle, resources.GetString("comboBoxStyle.ToolTip"));
            // 
            // groupBoxTopplot
            // 
            resources.ApplyResources(this.groupBoxTopplot, "groupBoxTopplot");
            this.groupBoxTopplot.Controls.Add(this.dataGridViewParameters);
            this.groupBoxTopplot.Controls.Add(this.comboBoxTopplotTitlePart3);
            this.groupBoxTopplot.Controls.Add(this.comboBoxTopplotTitlePart2);
            this.groupBoxTopplot.Controls.Add(this.comboBoxTopplotTitlePart1);
            this.groupBoxTopplot.Controls.Add(this.label1);
            this.groupBoxTopplot.Controls.Add(this.comboBoxStyle);
            this.groupBoxTopplot.Controls.Add(this.checkBoxLegend);
            this.groupBoxTopplot.Name = "groupBoxTopplot";
            this.groupBoxTopplot.TabStop = false;
            this.toolTip1.SetToolTip(this.groupBoxTopplot, resources.GetString("groupBoxTopplot.ToolTip"));
            // 
            // dataGridViewParameters
            // 
            resources.ApplyResources(this.dataGridViewParameters, "dataGridViewParameters");
            this.dataGridViewParameters.AllowUserToAddRows = false;
            this.dataGridViewParameters.AllowUserToDeleteRows = false;
            this.dataGridViewParameters.AllowUserToResizeRows = false;
            this.dataGridViewParameters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewParameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumnID,
            this.dataGridViewTextBoxColumnParamenter,
            this.dataGridViewTextBoxColumnMinimum,
            this.dataGridViewTextBoxColumnMaximum,
            this.dataGridViewTextBoxColumnUnit,
            this.dataGridViewCheckBoxColumnAutoscale,
            this.dataGridViewCheckBoxColumnInverted,
            this.dataGridViewComboBoxColumnStyle,
            this.dataGridViewButtonColumnColor});
            this.dataGridViewParameters.MultiSelect = false;
            this.dataGridViewParameters.Name = "dataGridViewParameters";
            this.dataGridViewParameters.RowHeadersVisible = false;
            this.toolTip1.SetToolTip(this.dataGridViewParameters, resources.GetString("dataGridViewParameters.ToolTip"));
            this.dataGridViewParameters.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewParameters_CellClick);
            this.dataGridViewParameters.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewParameters_CellValueChanged);
            // 
            // dataGridViewTextBoxColumnID
            // 
            this.dataGridViewTextBoxColumnID.DataPropertyName = "parameter_id";
            resources.ApplyResources(this.dataGridViewTextBoxColumnID, "dataGridViewTextBoxColumnID");
            this.dataGridViewTextBoxColumnID.Name = "dataGridViewTextBoxColumnID";
            // 
            // dataGridViewTextBoxColumnParamenter
            // 
            this.dataGridViewTextBoxColumnParamenter.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumnParamenter.DataPropertyName = "parameter_gui_name";
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlDark;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlDark;
            this.dataGridViewTextBoxColumnParamenter.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dataGridViewTextBoxColumnParamenter, "dataGridViewTextBoxColumnParamenter");
            this.dataGridViewTextBoxColumnParamenter.Name = "dataGridViewTextBoxColumnParamenter";
            this.dataGridViewTextBoxColumnParamenter.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumnMinimum
            // 
            this.dataGridViewTextBoxColumnMinimum.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumnMinimum.DataPropertyName = "min_value";
            resources.ApplyResources(this.dataGridViewTextBoxColumnMinimum, "dataGridViewTextBoxColumnMinimum");
            this.dataGridViewTextBoxColumnMinimum.Name = "dataGridViewTextBoxColumnMinimum";
            // 
            // dataGridViewTextBoxColumnMaximum
            // 
            this.dataGridViewTextBoxColumnMaximum.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumnMaximum.DataPropertyName = "max_value";
            resources.ApplyResources(this.dataGridViewTextBoxColumnMaximum, "dataGridViewTextBoxColumnMaximum");
            this.dataGridViewTextBoxColumnMaximum.Name = "dataGridViewTextBoxColumnMaximum";
            // 
            // dataGridViewTextBoxColumnUnit
            // 
            this.dataGridViewTextBoxColumnUnit.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumnUnit.DataPropertyName = "unit";
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlDark;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlDark;
            this.dataGridViewTextBoxColumnUnit.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dataGridViewTextBoxColumnUnit, "dataGridViewTextBoxColumnUnit");
            this.dataGridViewTextBoxColumnUnit.Name = "dataGridViewTextBoxColumnUnit";
            this.dataGridViewTextBoxColumnUnit.ReadOnly = true;
            // 
            // dataGridViewCheckBoxColumnAutoscale
            // 
            this.dataGridViewCheckBoxColumnAutoscale.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewCheckBoxColumnAutoscale.DataPropertyName = "chart_axis_autoscale";
            resources.ApplyResources(this.dataGridViewCheckBoxColumnAutoscale, "dataGridViewCheckBoxColumnAutoscale");
            this.dataGridViewCheckBoxColumnAutoscale.Name = "dataGridViewCheckBoxColumnAutoscale";
            // 
            // dataGridViewCheckBoxColumnInverted
            // 
            this.dataGridViewCheckBoxColumnInverted.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewCheckBoxColumnInverted.DataPropertyName = "chart_axis_inverted";
            resources.ApplyResources(this.dataGridViewCheckBoxColumnInverted, "dataGridViewCheckBoxColumnInverted");
            this.dataGridViewCheckBoxColumnInverted.Name = "dataGridViewCheckBoxColumnInverted";
            // 
            // dataGridViewComboBoxColumnStyle
            // 
            this.dataGridViewComboBoxColumnStyle.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumnStyle.DataPropertyName = "style_name";
            resources.ApplyResources(this.dataGridViewComboBoxColumnStyle, "dataGridViewComboBoxColumnStyle");
            this.dataGridViewComboBoxColumnStyle.Items.AddRange(new object[] {
            "Line",
            "Bar"});
            this.dataGridViewComboBoxColumnStyle.Name = "dataGridViewComboBoxColumnStyle";
            this.dataGridViewComboBoxColumnStyle.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dataGridViewButtonColumnColor
            // 
            this.dataGridViewButtonColumnColor.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewButtonColumnColor.DataPropertyName = "chart_series_color";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Transparent;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewButtonColumnColor.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.dataGridViewButtonColumnColor, "dataGridViewButtonColumnColor");
            this.dataGridViewButtonColumnColor.Name = "dataGridViewButtonColumnColor";
            this.dataGridViewButtonColumnColor.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewButtonColumnColor.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // comboBoxTopplotTitlePart3
            // 
            resources.ApplyResources(this.comboBoxTopplotTitlePart3, "comboBoxTopplotTitlePart3");
            this.comboBoxTopplotTitlePart3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTopplotTitlePart3.FormattingEnabled = true;
            this.comboBoxTopplotTitlePart3.Items.AddRange(new object[] {
            resources.GetString("comboBoxTopplotTitlePart3.Items"),
            resources.GetString("comboBoxTopplotTitlePart3.Items1"),
            resources.GetString("comboBoxTopplotTitlePart3.Items2"),
            resources.GetString("comboBoxTopplotTitlePart3.Items3")});
            this.comboBoxTopplotTitlePart3.Name = "comboBoxTopplotTitlePart3";
            this.toolTip1.SetToolTip(this.comboBoxTopplotTitlePart3, resources.GetString("comboBoxTopplotTitlePart3.ToolTip"));
            // 
            // comboBoxTopplotTitlePart2
            // 
            resources.ApplyResources(this.comboBoxTopplotTitlePart2, "comboBoxTopplotTitlePart2");
            this.comboBoxTopplotTitlePart2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTopplotTitlePart2.FormattingEnabled = true;
            this.comboBoxTopplotTitlePart2.Items.AddRange(new object[] {
            resources.GetString("comboBoxTopplotTitlePart2.Items"),
            resources.GetString("comboBoxTopplotTitlePart2.Items1"),
            resources.GetString("comboBoxTopplotTitlePart2.Items2"),
            resources.GetString("comboBoxTopplotTitlePart2.Items3")});
            this.comboBoxTopplotTitlePart2.Name = "comboBoxTopplotTitlePart2";
            this.toolTip1.SetToolTip(this.comboBoxTopplotTitlePart2, resources.GetString("comboBoxTopplotTitlePart2.ToolTip"));
            this.comboBoxTopplotTitlePart2.SelectedIndexChanged += new System.EventHandler(this.comboBoxTopplotTitlePart1_SelectedIndexChanged);
            // 
            // comboBoxTopplotTitlePart1
            // 
            resources.ApplyResources(this.comboBoxTopplotTitlePart1, "comboBoxTopplotTitlePart1");
            this.comboBoxTopplotTitlePart1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTopplotTitlePart1.FormattingEnabled = true;
            this.comboBoxTopplotTitlePart1.Items.AddRange(new object[] {
            resources.GetString("comboBoxTopplotTitlePart1.Items"),
            resources.GetString("comboBoxTopplotTitlePart1.Items1"),
            resources.GetString("comboBoxTopplotTitlePart1.Items2"),
            resources.GetString("comboBoxTopplotTitlePart1.Items3")});
            this.comboBoxTopplotTitlePart1.Name = "comboBoxTopplotTitlePart1";
            this.toolTip1.SetToolTip(this.comboBoxTopplotTitlePart1, resources.GetString("comboBoxTopplotTitlePart1.ToolTip"));
            this.comboBoxTopplotTitlePart1.SelectedIndexChanged += new System.EventHandler(this.comboBoxTopplotTitlePart1_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // colorDialog
            // 
            this.colorDialog.AllowFullOpen = false;
            this.colorDialog.SolidColorOnly = true;
            // 
            // FormPlotSettings
            // 
            this.AcceptButton = this.buttonApply;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.groupBoxTopplot);
            this.Controls.Add(this.panelButtons);
            this.KeyPreview = true;
            this.Name = "FormPlotSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.FormPlotSettings_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormPlotSettings_KeyDown);
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.groupBoxTopplot.ResumeLayout(false);
            this.groupBoxTopplot.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewParameters)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.CheckBox checkBoxLegend;
        private System.Windows.Forms.ComboBox comboBoxStyle;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox groupBoxTopplot;
        private System.Windows.Forms.ComboBox comboBoxTopplotTitlePart2;
        private System.Windows.Forms.ComboBox comboBoxTopplotTitlePart1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxTopplotTitlePart3;
        private System.Windows.Forms.DataGridView dataGridViewParameters;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.CheckBox checkBoxSetAsDefaultSettings;
        private System.Windows.Forms.CheckBox checkBoxApplytoAll;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnID;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnParamenter;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnMinimum;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnMaximum;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnUnit;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumnAutoscale;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumnInverted;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumnStyle;
        private System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumnColor;
    }
}
