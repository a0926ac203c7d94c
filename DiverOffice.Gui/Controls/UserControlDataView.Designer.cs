namespace DiverOffice.Gui.Controls
{
    partial class UserControlDataView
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlDataView));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.dataGridViewTimeSeries = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelDataPreview = new System.Windows.Forms.Panel();
            this.buttonCancelDataRetrieval = new System.Windows.Forms.Button();
            this.imageListPlot = new System.Windows.Forms.ImageList(this.components);
            this.printDialogPlot = new System.Windows.Forms.PrintDialog();
            this.splitterChart = new System.Windows.Forms.Splitter();
            this.panelSearch = new System.Windows.Forms.Panel();
            this.panelDateTimePicker = new System.Windows.Forms.Panel();
            this.dateTimePickerTime = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.statusStripLoadingInformation = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBarLoading = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabelDescription = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelRecord = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelNumRecords = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolTipPlot = new System.Windows.Forms.ToolTip(this.components);
            this.buttonSelectData = new System.Windows.Forms.Button();
            this.buttonEnableZoom = new System.Windows.Forms.Button();
            this.buttonResetZoom = new System.Windows.Forms.Button();
            this.msChartTimeSeries = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.contextMenuStripGraph = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.zoomResetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomXYToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomYToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemClipboard = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripDataGridView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.undeleteRecordsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openInExcelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tooltipOnChart = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTimeSeries)).BeginInit();
            this.panelDataPreview.SuspendLayout();
            this.panelSearch.SuspendLayout();
            this.panelDateTimePicker.SuspendLayout();
            this.statusStripLoadingInformation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.msChartTimeSeries)).BeginInit();
            this.contextMenuStripGraph.SuspendLayout();
            this.contextMenuStripDataGridView.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridViewTimeSeries
            // 
            this.dataGridViewTimeSeries.AllowUserToAddRows = false;
            this.dataGridViewTimeSeries.AllowUserToDeleteRows = false;
            this.dataGridViewTimeSeries.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewTimeSeries.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1});
            resources.ApplyResources(this.dataGridViewTimeSeries, "dataGridViewTimeSeries");
            this.dataGridViewTimeSeries.Name = "dataGridViewTimeSeries";
            this.dataGridViewTimeSeries.ReadOnly = true;
            this.dataGridViewTimeSeries.RowTemplate.Height = 24;
            this.dataGridViewTimeSeries.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewTimeSeries.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DataGridViewTimeSeries_MouseDown);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "date_time";
            dataGridViewCellStyle1.NullValue = null;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // panelDataPreview
            // 
            this.panelDataPreview.Controls.Add(this.buttonCancelDataRetrieval);
            resources.ApplyResources(this.panelDataPreview, "panelDataPreview");
            this.panelDataPreview.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panelDataPreview.Name = "panelDataPreview";
            // 
            // buttonCancelDataRetrieval
            // 
            resources.ApplyResources(this.buttonCancelDataRetrieval, "buttonCancelDataRetrieval");
            this.buttonCancelDataRetrieval.Name = "buttonCancelDataRetrieval";
            this.buttonCancelDataRetrieval.UseVisualStyleBackColor = true;
            // 
            // imageListPlot
            // 
            this.imageListPlot.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListPlot.ImageStream")));
            this.imageListPlot.TransparentColor = System.Drawing.Color.Magenta;
            this.imageListPlot.Images.SetKeyName(0, "Forward-2.bmp");
            this.imageListPlot.Images.SetKeyName(1, "Print Preview.bmp");
            this.imageListPlot.Images.SetKeyName(2, "Up.bmp");
            this.imageListPlot.Images.SetKeyName(3, "Zoom-In.bmp");
            this.imageListPlot.Images.SetKeyName(4, "Zoom-Out.bmp");
            this.imageListPlot.Images.SetKeyName(5, "Back-2.bmp");
            this.imageListPlot.Images.SetKeyName(6, "Down.bmp");
            // 
            // printDialogPlot
            // 
            this.printDialogPlot.UseEXDialog = true;
            // 
            // splitterChart
            // 
            this.splitterChart.BackColor = System.Drawing.SystemColors.ControlText;
            this.splitterChart.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.splitterChart, "splitterChart");
            this.splitterChart.Name = "splitterChart";
            this.splitterChart.TabStop = false;
            this.splitterChart.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SplitterChart_MouseUp);
            // 
            // panelSearch
            // 
            this.panelSearch.Controls.Add(this.panelDateTimePicker);
            this.panelSearch.Controls.Add(this.buttonSearch);
            resources.ApplyResources(this.panelSearch, "panelSearch");
            this.panelSearch.Name = "panelSearch";
            // 
            // panelDateTimePicker
            // 
            resources.ApplyResources(this.panelDateTimePicker, "panelDateTimePicker");
            this.panelDateTimePicker.Controls.Add(this.dateTimePickerTime);
            this.panelDateTimePicker.Controls.Add(this.dateTimePickerDate);
            this.panelDateTimePicker.Name = "panelDateTimePicker";
            // 
            // dateTimePickerTime
            // 
            resources.ApplyResources(this.dateTimePickerTime, "dateTimePickerTime");
            this.dateTimePickerTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimePickerTime.Name = "dateTimePickerTime";
            this.dateTimePickerTime.ShowUpDown = true;
            // 
            // dateTimePickerDate
            // 
            resources.ApplyResources(this.dateTimePickerDate, "dateTimePickerDate");
            this.dateTimePickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerDate.Name = "dateTimePickerDate";
            // 
            // buttonSearch
            // 
            resources.ApplyResources(this.buttonSearch, "buttonSearch");
            this.buttonSearch.Name = "buttonSearch";
            this.toolTipPlot.SetToolTip(this.buttonSearch, resources.GetString("buttonSearch.ToolTip"));
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.ButtonSearch_Click);
            // 
            // statusStripLoadingInformation
            // 
            resources.ApplyResources(this.statusStripLoadingInformation, "statusStripLoadingInformation");
            this.statusStripLoadingInformation.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBarLoading,
            this.toolStripStatusLabelDescription,
            this.toolStripStatusLabelRecord,
            this.toolStripStatusLabelNumRecords});
            this.statusStripLoadingInformation.Name = "statusStripLoadingInformation";
            this.statusStripLoadingInformation.SizingGrip = false;
            // 
            // toolStripProgressBarLoading
            // 
            this.toolStripProgressBarLoading.Name = "toolStripProgressBarLoading";
            resources.ApplyResources(this.toolStripProgressBarLoading, "toolStripProgressBarLoading");
            this.toolStripProgressBarLoading.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // toolStripStatusLabelDescription
            // 
            resources.ApplyResources(this.toolStripStatusLabelDescription, "toolStripStatusLabelDescription");
            this.toolStripStatusLabelDescription.Name = "toolStripStatusLabelDescription";
            // 
            // toolStripStatusLabelRecord
            // 
            this.toolStripStatusLabelRecord.Name = "toolStripStatusLabelRecord";
            resources.ApplyResources(this.toolStripStatusLabelRecord, "toolStripStatusLabelRecord");
            this.toolStripStatusLabelRecord.Spring = true;
            // 
            // toolStripStatusLabelNumRecords
            // 
            this.toolStripStatusLabelNumRecords.Name = "toolStripStatusLabelNumRecords";
            resources.ApplyResources(this.toolStripStatusLabelNumRecords, "toolStripStatusLabelNumRecords");
            // 
            // buttonSelectData
            // 
            resources.ApplyResources(this.buttonSelectData, "buttonSelectData");
            this.buttonSelectData.Name = "buttonSelectData";
            this.toolTipPlot.SetToolTip(this.buttonSelectData, resources.GetString("buttonSelectData.ToolTip"));
            this.buttonSelectData.UseVisualStyleBackColor = true;
            this.buttonSelectData.Click += new System.EventHandler(this.ButtonSelectData_Click);
            // 
            // buttonEnableZoom
            // 
            resources.ApplyResources(this.buttonEnableZoom, "buttonEnableZoom");
            this.buttonEnableZoom.Name = "buttonEnableZoom";
            this.toolTipPlot.SetToolTip(this.buttonEnableZoom, resources.GetString("buttonEnableZoom.ToolTip"));
            this.buttonEnableZoom.UseVisualStyleBackColor = true;
            this.buttonEnableZoom.Click += new System.EventHandler(this.ButtonEnableZoom_Click);
            // 
            // buttonResetZoom
            // 
            resources.ApplyResources(this.buttonResetZoom, "buttonResetZoom");
            this.buttonResetZoom.Name = "buttonResetZoom";
            this.toolTipPlot.SetToolTip(this.buttonResetZoom, resources.GetString("buttonResetZoom.ToolTip"));
            this.buttonResetZoom.UseVisualStyleBackColor = true;
            this.buttonResetZoom.Click += new System.EventHandler(this.ButtonResetZoom_Click);
            // 
            // msChartTimeSeries
            // 
            chartArea1.Name = "ChartArea1";
            this.msChartTimeSeries.ChartAreas.Add(chartArea1);
            resources.ApplyResources(this.msChartTimeSeries, "msChartTimeSeries");
            legend1.Name = "Legend1";
            this.msChartTimeSeries.Legends.Add(legend1);
            this.msChartTimeSeries.Name = "msChartTimeSeries";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.msChartTimeSeries.Series.Add(series1);
            this.msChartTimeSeries.AxisViewChanged += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ViewEventArgs>(this.MsChartTimeSeries_AxisViewChanged);
            this.msChartTimeSeries.CustomizeLegend += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.CustomizeLegendEventArgs>(this.MsChartTimeSeries_CustomizeLegend);
            this.msChartTimeSeries.DoubleClick += new System.EventHandler(this.MsChartTimeSeries_DoubleClick);
            this.msChartTimeSeries.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MsChartTimeSeries_MouseClick);
            this.msChartTimeSeries.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MsChartTimeSeries_MouseDown);
            this.msChartTimeSeries.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MsChartTimeSeries_MouseUp);
            // 
            // contextMenuStripGraph
            // 
            this.contextMenuStripGraph.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomResetToolStripMenuItem,
            this.zoomToolStripMenuItem,
            this.toolStripMenuItemSettings,
            this.toolStripSeparator1,
            this.toolStripMenuItemClipboard,
            this.toolStripMenuItemPrint,
            this.toolStripMenuItemSaveAs});
            this.contextMenuStripGraph.Name = "contextMenuStripGraph";
            resources.ApplyResources(this.contextMenuStripGraph, "contextMenuStripGraph");
            // 
            // zoomResetToolStripMenuItem
            // 
            resources.ApplyResources(this.zoomResetToolStripMenuItem, "zoomResetToolStripMenuItem");
            this.zoomResetToolStripMenuItem.Name = "zoomResetToolStripMenuItem";
            this.zoomResetToolStripMenuItem.Click += new System.EventHandler(this.ZoomResetToolStripMenuItem_Click);
            // 
            // zoomToolStripMenuItem
            // 
            this.zoomToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomXYToolStripMenuItem,
            this.zoomXToolStripMenuItem,
            this.zoomYToolStripMenuItem});
            resources.ApplyResources(this.zoomToolStripMenuItem, "zoomToolStripMenuItem");
            this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
            // 
            // zoomXYToolStripMenuItem
            // 
            this.zoomXYToolStripMenuItem.Checked = true;
            this.zoomXYToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.zoomXYToolStripMenuItem.Name = "zoomXYToolStripMenuItem";
            resources.ApplyResources(this.zoomXYToolStripMenuItem, "zoomXYToolStripMenuItem");
            this.zoomXYToolStripMenuItem.Click += new System.EventHandler(this.ZoomXYToolStripMenuItem_Click);
            // 
            // zoomXToolStripMenuItem
            // 
            this.zoomXToolStripMenuItem.Name = "zoomXToolStripMenuItem";
            resources.ApplyResources(this.zoomXToolStripMenuItem, "zoomXToolStripMenuItem");
            this.zoomXToolStripMenuItem.Click += new System.EventHandler(this.ZoomXToolStripMenuItem_Click);
            // 
            // zoomYToolStripMenuItem
            // 
            this.zoomYToolStripMenuItem.Name = "zoomYToolStripMenuItem";
            resources.ApplyResources(this.zoomYToolStripMenuItem, "zoomYToolStripMenuItem");
            this.zoomYToolStripMenuItem.Click += new System.EventHandler(this.ZoomYToolStripMenuItem_Click);
            // 
            // toolStripMenuItemSettings
            // 
            resources.ApplyResources(this.toolStripMenuItemSettings, "toolStripMenuItemSettings");
            this.toolStripMenuItemSettings.Name = "toolStripMenuItemSettings";
            this.toolStripMenuItemSettings.Click += new System.EventHandler(this.ToolStripMenuItemSettings_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripMenuItemClipboard
            // 
            resources.ApplyResources(this.toolStripMenuItemClipboard, "toolStripMenuItemClipboard");
            this.toolStripMenuItemClipboard.Name = "toolStripMenuItemClipboard";
            this.toolStripMenuItemClipboard.Click += new System.EventHandler(this.ToolStripMenuItemClipboard_Click);
            // 
            // toolStripMenuItemPrint
            // 
            resources.ApplyResources(this.toolStripMenuItemPrint, "toolStripMenuItemPrint");
            this.toolStripMenuItemPrint.Name = "toolStripMenuItemPrint";
            this.toolStripMenuItemPrint.Click += new System.EventHandler(this.ToolStripMenuItemPrint_Click);
            // 
            // toolStripMenuItemSaveAs
            // 
            resources.ApplyResources(this.toolStripMenuItemSaveAs, "toolStripMenuItemSaveAs");
            this.toolStripMenuItemSaveAs.Name = "toolStripMenuItemSaveAs";
            this.toolStripMenuItemSaveAs.Click += new System.EventHandler(this.ButtonSavePlotPictureAsMetaFile_Click);
            // 
            // contextMenuStripDataGridView
            // 
            this.contextMenuStripDataGridView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteRecordToolStripMenuItem,
            this.undeleteRecordsToolStripMenuItem,
            this.openInExcelToolStripMenuItem});
            this.contextMenuStripDataGridView.Name = "contextMenuStripDataGridView";
            resources.ApplyResources(this.contextMenuStripDataGridView, "contextMenuStripDataGridView");
            this.contextMenuStripDataGridView.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStripDataGridView_Opening);
            // 
            // deleteRecordToolStripMenuItem
            // 
            resources.ApplyResources(this.deleteRecordToolStripMenuItem, "deleteRecordToolStripMenuItem");
            this.deleteRecordToolStripMenuItem.Name = "deleteRecordToolStripMenuItem";
            this.deleteRecordToolStripMenuItem.Click += new System.EventHandler(this.DeleteRecordToolStripMenuItem_Click);
            // 
            // undeleteRecordsToolStripMenuItem
            // 
            resources.ApplyResources(this.undeleteRecordsToolStripMenuItem, "undeleteRecordsToolStripMenuItem");
            this.undeleteRecordsToolStripMenuItem.Name = "undeleteRecordsToolStripMenuItem";
            this.undeleteRecordsToolStripMenuItem.Click += new System.EventHandler(this.UndeleteRecordsToolStripMenuItem_Click);
            // 
            // openInExcelToolStripMenuItem
            // 
            resources.ApplyResources(this.openInExcelToolStripMenuItem, "openInExcelToolStripMenuItem");
            this.openInExcelToolStripMenuItem.Name = "openInExcelToolStripMenuItem";
            this.openInExcelToolStripMenuItem.Click += new System.EventHandler(this.OpenInExcelToolStripMenuItem_Click);
            // 
            // tooltipOnChart
            // 
            this.tooltipOnChart.AutoPopDelay = 5000;
            this.tooltipOnChart.InitialDelay = 500;
            this.tooltipOnChart.ReshowDelay = 100;
            // 
            // UserControlDataView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonSelectData);
            this.Controls.Add(this.buttonEnableZoom);
            this.Controls.Add(this.buttonResetZoom);
            this.Controls.Add(this.msChartTimeSeries);
            this.Controls.Add(this.panelDataPreview);
            this.Controls.Add(this.splitterChart);
            this.Controls.Add(this.dataGridViewTimeSeries);
            this.Controls.Add(this.panelSearch);
            this.Controls.Add(this.statusStripLoadingInformation);
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.Name = "UserControlDataView";
            this.Load += new System.EventHandler(this.UserControlDataView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTimeSeries)).EndInit();
            this.panelDataPreview.ResumeLayout(false);
            this.panelSearch.ResumeLayout(false);
            this.panelDateTimePicker.ResumeLayout(false);
            this.statusStripLoadingInformation.ResumeLayout(false);
            this.statusStripLoadingInformation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.msChartTimeSeries)).EndInit();
            this.contextMenuStripGraph.ResumeLayout(false);
            this.contextMenuStripDataGridView.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridViewTimeSeries;
        private System.Windows.Forms.Panel panelDataPreview;
        private System.Windows.Forms.PrintDialog printDialogPlot;
        private System.Windows.Forms.Splitter splitterChart;
        private System.Windows.Forms.Panel panelSearch;
        private System.Windows.Forms.Button buttonSearch;
        private System.Windows.Forms.Panel panelDateTimePicker;
        private System.Windows.Forms.DateTimePicker dateTimePickerTime;
        private System.Windows.Forms.DateTimePicker dateTimePickerDate;
        private System.Windows.Forms.ImageList imageListPlot;
        private System.Windows.Forms.StatusStrip statusStripLoadingInformation;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelDescription;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBarLoading;
        private System.Windows.Forms.ToolTip toolTipPlot;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelRecord;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelNumRecords;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataVisualization.Charting.Chart msChartTimeSeries;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripGraph;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemClipboard;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPrint;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSaveAs;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSettings;
        private System.Windows.Forms.ToolStripMenuItem zoomResetToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripDataGridView;
        private System.Windows.Forms.ToolStripMenuItem openInExcelToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem zoomToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomXYToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomXToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomYToolStripMenuItem;
        private System.Windows.Forms.Button buttonResetZoom;
        private System.Windows.Forms.ToolTip tooltipOnChart;
        private System.Windows.Forms.ToolStripMenuItem deleteRecordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem undeleteRecordsToolStripMenuItem;
        private System.Windows.Forms.Button buttonEnableZoom;
        private System.Windows.Forms.Button buttonSelectData;
        private System.Windows.Forms.Button buttonCancelDataRetrieval;
    }
}
