namespace DiverOffice.Gui
{
    partial class FormDataFilter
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDataFilter));
            this.dateTimePickerDateStart = new System.Windows.Forms.DateTimePicker();
            this.checkBoxboxCompensated = new System.Windows.Forms.CheckBox();
            this.checkBoxboxPartlyCompensated = new System.Windows.Forms.CheckBox();
            this.checkBoxboxUncompensated = new System.Windows.Forms.CheckBox();
            this.chDataSelect = new System.Windows.Forms.ColumnHeader();
            this.chDownloaddate = new System.Windows.Forms.ColumnHeader();
            this.chEndDateTime = new System.Windows.Forms.ColumnHeader();
            this.chDataLogger = new System.Windows.Forms.ColumnHeader();
            this.chDataDateTime = new System.Windows.Forms.ColumnHeader();
            this.dateTimePickerTimeEnd = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerTimeStart = new System.Windows.Forms.DateTimePicker();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelFilter = new System.Windows.Forms.Label();
            this.groupBoxFilter = new System.Windows.Forms.GroupBox();
            this.checkBoxSuitableForDiverHub = new System.Windows.Forms.CheckBox();
            this.checkBoxBaroLocation = new System.Windows.Forms.CheckBox();
            this.checkBoxRegularLocation = new System.Windows.Forms.CheckBox();
            this.buttonQuery = new System.Windows.Forms.Button();
            this.buttonCleanQuery = new System.Windows.Forms.Button();
            this.labelTo = new System.Windows.Forms.Label();
            this.dateTimePickerDateEnd = new System.Windows.Forms.DateTimePicker();
            this.listViewDataLogger = new System.Windows.Forms.ListView();
            this.checkBoxDataSelectAll = new System.Windows.Forms.CheckBox();
            this.toolStripData = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonBarometerCompensation = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonUploadToHub = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelGrid = new System.Windows.Forms.Panel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelFilter = new System.Windows.Forms.Panel();
            this.groupBoxFilter.SuspendLayout();
            this.toolStripData.SuspendLayout();
            this.panelGrid.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panelFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // dateTimePickerDateStart
            // 
            this.dateTimePickerDateStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dateTimePickerDateStart, "dateTimePickerDateStart");
            this.dateTimePickerDateStart.Name = "dateTimePickerDateStart";
            // 
            // checkBoxboxCompensated
            // 
            resources.ApplyResources(this.checkBoxboxCompensated, "checkBoxboxCompensated");
            this.checkBoxboxCompensated.Checked = true;
            this.checkBoxboxCompensated.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxboxCompensated.Name = "checkBoxboxCompensated";
            this.checkBoxboxCompensated.UseVisualStyleBackColor = true;
            this.checkBoxboxCompensated.CheckedChanged += new System.EventHandler(this.CheckBoxboxCompensated_CheckedChanged);
            // 
            // checkBoxboxPartlyCompensated
            // 
            resources.ApplyResources(this.checkBoxboxPartlyCompensated, "checkBoxboxPartlyCompensated");
            this.checkBoxboxPartlyCompensated.Checked = true;
            this.checkBoxboxPartlyCompensated.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxboxPartlyCompensated.Name = "checkBoxboxPartlyCompensated";
            this.checkBoxboxPartlyCompensated.UseVisualStyleBackColor = true;
            this.checkBoxboxPartlyCompensated.CheckedChanged += new System.EventHandler(this.CheckBoxboxPartlyCompensated_CheckedChanged);
            // 
            // checkBoxboxUncompensated
            // 
            resources.ApplyResources(this.checkBoxboxUncompensated, "checkBoxboxUncompensated");
            this.checkBoxboxUncompensated.Checked = true;
            this.checkBoxboxUncompensated.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxboxUncompensated.Name = "checkBoxboxUncompensated";
            this.checkBoxboxUncompensated.UseVisualStyleBackColor = true;
            this.checkBoxboxUncompensated.CheckedChanged += new System.EventHandler(this.CheckBoxboxUncompensated_CheckedChanged);
            // 
            // column headers
            // 
            resources.ApplyResources(this.chDataSelect, "chDataSelect");
            resources.ApplyResources(this.chDownloaddate, "chDownloaddate");
            resources.ApplyResources(this.chEndDateTime, "chEndDateTime");
            resources.ApplyResources(this.chDataLogger, "chDataLogger");
            resources.ApplyResources(this.chDataDateTime, "chDataDateTime");
            // 
            // dateTimePickerTimeEnd
            // 
            this.dateTimePickerTimeEnd.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            resources.ApplyResources(this.dateTimePickerTimeEnd, "dateTimePickerTimeEnd");
            this.dateTimePickerTimeEnd.Name = "dateTimePickerTimeEnd";
            this.dateTimePickerTimeEnd.ShowUpDown = true;
            // 
            // dateTimePickerTimeStart
            // 
            this.dateTimePickerTimeStart.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            resources.ApplyResources(this.dateTimePickerTimeStart, "dateTimePickerTimeStart");
            this.dateTimePickerTimeStart.Name = "dateTimePickerTimeStart";
            this.dateTimePickerTimeStart.ShowUpDown = true;
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.toolTip1.SetToolTip(this.buttonClose, resources.GetString("buttonClose.ToolTip"));
            this.buttonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // labelFilter
            // 
            resources.ApplyResources(this.labelFilter, "labelFilter");
            this.labelFilter.Name = "labelFilter";
            // 
            // groupBoxFilter
            // 
            this.groupBoxFilter.Controls.Add(this.checkBoxSuitableForDiverHub);
            this.groupBoxFilter.Controls.Add(this.checkBoxBaroLocation);
            this.groupBoxFilter.Controls.Add(this.checkBoxRegularLocation);
            this.groupBoxFilter.Controls.Add(this.dateTimePickerTimeEnd);
            this.groupBoxFilter.Controls.Add(this.dateTimePickerTimeStart);
            this.groupBoxFilter.Controls.Add(this.buttonQuery);
            this.groupBoxFilter.Controls.Add(this.buttonCleanQuery);
            this.groupBoxFilter.Controls.Add(this.labelFilter);
            this.groupBoxFilter.Controls.Add(this.labelTo);
            this.groupBoxFilter.Controls.Add(this.dateTimePickerDateEnd);
            this.groupBoxFilter.Controls.Add(this.dateTimePickerDateStart);
            this.groupBoxFilter.Controls.Add(this.checkBoxboxCompensated);
            this.groupBoxFilter.Controls.Add(this.checkBoxboxPartlyCompensated);
            this.groupBoxFilter.Controls.Add(this.checkBoxboxUncompensated);
            resources.ApplyResources(this.groupBoxFilter, "groupBoxFilter");
            this.groupBoxFilter.Name = "groupBoxFilter";
            this.groupBoxFilter.TabStop = false;
            // 
            // checkBoxSuitableForDiverHub
            // 
            resources.ApplyResources(this.checkBoxSuitableForDiverHub, "checkBoxSuitableForDiverHub");
            this.checkBoxSuitableForDiverHub.Checked = true;
            this.checkBoxSuitableForDiverHub.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSuitableForDiverHub.Name = "checkBoxSuitableForDiverHub";
            this.checkBoxSuitableForDiverHub.UseVisualStyleBackColor = true;
            // 
            // checkBoxBaroLocation
            // 
            resources.ApplyResources(this.checkBoxBaroLocation, "checkBoxBaroLocation");
            this.checkBoxBaroLocation.Checked = true;
            this.checkBoxBaroLocation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxBaroLocation.Name = "checkBoxBaroLocation";
            this.checkBoxBaroLocation.UseVisualStyleBackColor = true;
            // 
            // checkBoxRegularLocation
            // 
            resources.ApplyResources(this.checkBoxRegularLocation, "checkBoxRegularLocation");
            this.checkBoxRegularLocation.Checked = true;
            this.checkBoxRegularLocation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxRegularLocation.Name = "checkBoxRegularLocation";
            this.checkBoxRegularLocation.UseVisualStyleBackColor = true;
            this.checkBoxRegularLocation.CheckedChanged += new System.EventHandler(this.CheckBoxRegularLocation_CheckedChanged);
            // 
            // buttonQuery
            // 
            resources.ApplyResources(this.buttonQuery, "buttonQuery");
            this.buttonQuery.Name = "buttonQuery";
            this.buttonQuery.Click += new System.EventHandler(this.ButtonQuery_Click);
            // 
            // buttonCleanQuery
            // 
            resources.ApplyResources(this.buttonCleanQuery, "buttonCleanQuery");
            this.buttonCleanQuery.Name = "buttonCleanQuery";
            this.buttonCleanQuery.Click += new System.EventHandler(this.ButtonCleanQuery_Click);
            // 
            // labelTo
            // 
            resources.ApplyResources(this.labelTo, "labelTo");
            this.labelTo.Name = "labelTo";
            // 
            // dateTimePickerDateEnd
            // 
            this.dateTimePickerDateEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dateTimePickerDateEnd, "dateTimePickerDateEnd");
            this.dateTimePickerDateEnd.Name = "dateTimePickerDateEnd";
            // 
            // listViewDataLogger
            // 
            this.listViewDataLogger.CheckBoxes = true;
            this.listViewDataLogger.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDataSelect,
            this.chDataLogger,
            this.chDataDateTime,
            this.chEndDateTime,
            this.chDownloaddate});
            resources.ApplyResources(this.listViewDataLogger, "listViewDataLogger");
            this.listViewDataLogger.FullRowSelect = true;
            this.listViewDataLogger.HideSelection = false;
            this.listViewDataLogger.Name = "listViewDataLogger";
            this.listViewDataLogger.UseCompatibleStateImageBehavior = false;
            this.listViewDataLogger.View = System.Windows.Forms.View.Details;
            this.listViewDataLogger.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListViewDataLogger_ColumnClick);
            this.listViewDataLogger.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.ListViewDataLogger_ItemChecked);
            // 
            // checkBoxDataSelectAll
            // 
            resources.ApplyResources(this.checkBoxDataSelectAll, "checkBoxDataSelectAll");
            this.checkBoxDataSelectAll.Name = "checkBoxDataSelectAll";
            this.checkBoxDataSelectAll.CheckedChanged += new System.EventHandler(this.CheckBoxDataSelectAll_CheckedChanged);
            // 
            // toolStripData
            // 
            this.toolStripData.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStripData.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonBarometerCompensation,
            this.toolStripSeparator4,
            this.toolStripButtonExport,
            this.toolStripSeparator1,
            this.toolStripButtonDelete,
            this.toolStripSeparator2,
            this.toolStripButtonUploadToHub,
            this.toolStripSeparator3,
            this.toolStripButtonHelp});
            resources.ApplyResources(this.toolStripData, "toolStripData");
            this.toolStripData.Name = "toolStripData";
            // 
            // toolStripButtonBarometerCompensation
            // 
            resources.ApplyResources(this.toolStripButtonBarometerCompensation, "toolStripButtonBarometerCompensation");
            this.toolStripButtonBarometerCompensation.Name = "toolStripButtonBarometerCompensation";
            this.toolStripButtonBarometerCompensation.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.toolStripButtonBarometerCompensation.Click += new System.EventHandler(this.ToolStripButtonBarometerCompensation_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // toolStripButtonExport
            // 
            resources.ApplyResources(this.toolStripButtonExport, "toolStripButtonExport");
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Click += new System.EventHandler(this.ToolStripButtonExport_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButtonDelete
            // 
            resources.ApplyResources(this.toolStripButtonDelete, "toolStripButtonDelete");
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
            this.toolStripButtonDelete.Click += new System.EventHandler(this.ToolStripButtonDelete_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripButtonUploadToHub
            // 
            resources.ApplyResources(this.toolStripButtonUploadToHub, "toolStripButtonUploadToHub");
            this.toolStripButtonUploadToHub.Name = "toolStripButtonUploadToHub";
            this.toolStripButtonUploadToHub.Click += new System.EventHandler(this.ToolStripButtonUploadToHub_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripButtonHelp
            // 
            resources.ApplyResources(this.toolStripButtonHelp, "toolStripButtonHelp");
            this.toolStripButtonHelp.Name = "toolStripButtonHelp";
            this.toolStripButtonHelp.Click += new System.EventHandler(this.ToolStripButtonHelp_Click);
            // 
            // panelGrid
            // 
            this.panelGrid.Controls.Add(this.buttonClose);
            this.panelGrid.Controls.Add(this.listViewDataLogger);
            this.panelGrid.Controls.Add(this.checkBoxDataSelectAll);
            resources.ApplyResources(this.panelGrid, "panelGrid");
            this.panelGrid.Name = "panelGrid";
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar,
            this.toolStripStatusLabel});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.SizingGrip = false;
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            resources.ApplyResources(this.toolStripStatusLabel, "toolStripStatusLabel");
            // 
            // panelFilter
            // 
            this.panelFilter.Controls.Add(this.groupBoxFilter);
            resources.ApplyResources(this.panelFilter, "panelFilter");
            this.panelFilter.Name = "panelFilter";
            // 
            // FormDataFilter
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.panelFilter);
            this.Controls.Add(this.panelGrid);
            this.Controls.Add(this.toolStripData);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FormDataFilter";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDataFilter_FormClosing);
            this.Load += new System.EventHandler(this.FormDataFilter_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormDataFilter_KeyDown);
            this.groupBoxFilter.ResumeLayout(false);
            this.groupBoxFilter.PerformLayout();
            this.toolStripData.ResumeLayout(false);
            this.toolStripData.PerformLayout();
            this.panelGrid.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panelFilter.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.DateTimePicker dateTimePickerDateStart;
        private System.Windows.Forms.CheckBox checkBoxboxCompensated;
        private System.Windows.Forms.CheckBox checkBoxboxPartlyCompensated;
        private System.Windows.Forms.CheckBox checkBoxboxUncompensated;
        private System.Windows.Forms.ColumnHeader chDataSelect;
        private System.Windows.Forms.ColumnHeader chDownloaddate;
        private System.Windows.Forms.ColumnHeader chEndDateTime;
        private System.Windows.Forms.ColumnHeader chDataLogger;
        private System.Windows.Forms.ColumnHeader chDataDateTime;
        private System.Windows.Forms.DateTimePicker dateTimePickerTimeEnd;
        private System.Windows.Forms.DateTimePicker dateTimePickerTimeStart;
        private System.Windows.Forms.Button buttonQuery;
        private System.Windows.Forms.Button buttonCleanQuery;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelFilter;
        private System.Windows.Forms.GroupBox groupBoxFilter;
        private System.Windows.Forms.Label labelTo;
        private System.Windows.Forms.DateTimePicker dateTimePickerDateEnd;
        private System.Windows.Forms.ListView listViewDataLogger;
        private System.Windows.Forms.CheckBox checkBoxDataSelectAll;
        private System.Windows.Forms.CheckBox checkBoxBaroLocation;
        private System.Windows.Forms.CheckBox checkBoxRegularLocation;
        private System.Windows.Forms.CheckBox checkBoxSuitableForDiverHub;
        private System.Windows.Forms.ToolStrip toolStripData;
        private System.Windows.Forms.ToolStripButton toolStripButtonBarometerCompensation;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButtonExport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelete;
        private System.Windows.Forms.ToolStripButton toolStripButtonUploadToHub;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButtonHelp;
        private System.Windows.Forms.ToolTip toolTip1;
        private Controls.ListViewColumnSorter lvwColumnSorter;
        private System.Windows.Forms.Panel panelGrid;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Panel panelFilter;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
    }
}
