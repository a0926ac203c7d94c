namespace DiverOffice.Gui
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using DiverOffice.Gui.Properties;

    partial class FormCalibrationHistory
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCalibrationHistory));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.buttonCloseForm = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonResetZoom = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelCalibrationHistory = new System.Windows.Forms.Panel();
            this.statusStripKeepDxtAlive = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusWarningImage = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBarKeepDxtAlive = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripLabelKeepDxtAlive = new System.Windows.Forms.ToolStripStatusLabel();
            this.msChartCalibrationHistory = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.contextMenuStripGraph = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.zoomResetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemClipboard = new System.Windows.Forms.ToolStripMenuItem();
            this.copyDataToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timerKeepDxtAlive = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.statusStripKeepDxtAlive.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.msChartCalibrationHistory)).BeginInit();
            this.contextMenuStripGraph.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonRefresh
            // 
            resources.ApplyResources(this.buttonRefresh, "buttonRefresh");
            this.buttonRefresh.Name = "buttonRefresh";
            this.toolTip1.SetToolTip(this.buttonRefresh, resources.GetString("buttonRefresh.ToolTip"));
            this.buttonRefresh.Click += new System.EventHandler(this.ButtonRefresh_Click);
            // 
            // buttonCloseForm
            // 
            resources.ApplyResources(this.buttonCloseForm, "buttonCloseForm");
            this.buttonCloseForm.Name = "buttonCloseForm";
            this.toolTip1.SetToolTip(this.buttonCloseForm, resources.GetString("buttonCloseForm.ToolTip"));
            this.buttonCloseForm.UseVisualStyleBackColor = true;
            this.buttonCloseForm.Click += new System.EventHandler(this.ButtonCloseForm_Click);
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.toolTip1.SetToolTip(this.buttonHelp, resources.GetString("buttonHelp.ToolTip"));
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.ButtonHelp_Click);
            // 
            // buttonResetZoom
            // 
            resources.ApplyResources(this.buttonResetZoom, "buttonResetZoom");
            this.buttonResetZoom.Name = "buttonResetZoom";
            this.toolTip1.SetToolTip(this.buttonResetZoom, resources.GetString("buttonResetZoom.ToolTip"));
            this.buttonResetZoom.UseVisualStyleBackColor = true;
            this.buttonResetZoom.Click += new System.EventHandler(this.ButtonResetZoom_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.buttonHelp);
            this.panel1.Controls.Add(this.buttonCloseForm);
            this.panel1.Controls.Add(this.buttonRefresh);
            this.panel1.Name = "panel1";
            this.toolTip1.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // panelCalibrationHistory
            // 
            resources.ApplyResources(this.panelCalibrationHistory, "panelCalibrationHistory");
            this.panelCalibrationHistory.Name = "panelCalibrationHistory";
            this.toolTip1.SetToolTip(this.panelCalibrationHistory, resources.GetString("panelCalibrationHistory.ToolTip"));
            // 
            // statusStripKeepDxtAlive
            // 
            resources.ApplyResources(this.statusStripKeepDxtAlive, "statusStripKeepDxtAlive");
            this.statusStripKeepDxtAlive.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusWarningImage,
            this.toolStripProgressBarKeepDxtAlive,
            this.toolStripLabelKeepDxtAlive});
            this.statusStripKeepDxtAlive.Name = "statusStripKeepDxtAlive";
            this.statusStripKeepDxtAlive.SizingGrip = false;
            this.toolTip1.SetToolTip(this.statusStripKeepDxtAlive, resources.GetString("statusStripKeepDxtAlive.ToolTip"));
            // 
            // toolStripStatusWarningImage
            // 
            resources.ApplyResources(this.toolStripStatusWarningImage, "toolStripStatusWarningImage");
            this.toolStripStatusWarningImage.Name = "toolStripStatusWarningImage";
            // 
            // toolStripProgressBarKeepDxtAlive
            // 
            resources.ApplyResources(this.toolStripProgressBarKeepDxtAlive, "toolStripProgressBarKeepDxtAlive");
            this.toolStripProgressBarKeepDxtAlive.Name = "toolStripProgressBarKeepDxtAlive";
            // 
            // toolStripLabelKeepDxtAlive
            // 
            resources.ApplyResources(this.toolStripLabelKeepDxtAlive, "toolStripLabelKeepDxtAlive");
            this.toolStripLabelKeepDxtAlive.Name = "toolStripLabelKeepDxtAlive";
            // 
            // msChartCalibrationHistory
            // 
            resources.ApplyResources(this.msChartCalibrationHistory, "msChartCalibrationHistory");
            chartArea1.Name = "ChartArea1";
            this.msChartCalibrationHistory.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.msChartCalibrationHistory.Legends.Add(legend1);
            this.msChartCalibrationHistory.Name = "msChartCalibrationHistory";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.msChartCalibrationHistory.Series.Add(series1);
            this.toolTip1.SetToolTip(this.msChartCalibrationHistory, resources.GetString("msChartCalibrationHistory.ToolTip"));
            this.msChartCalibrationHistory.AxisViewChanged += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ViewEventArgs>(this.MsChartCalibrationHistory_AxisViewChanged);
            this.msChartCalibrationHistory.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MsChartCalibrationHistory_MouseClick);
            this.msChartCalibrationHistory.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.MsChartCalibrationHistory_MouseDoubleClick);
            // 
            // contextMenuStripGraph
            // 
            resources.ApplyResources(this.contextMenuStripGraph, "contextMenuStripGraph");
            this.contextMenuStripGraph.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomResetToolStripMenuItem,
            this.toolStripSeparator1,
            this.toolStripMenuItemClipboard,
            this.copyDataToClipboardToolStripMenuItem});
            this.contextMenuStripGraph.Name = "contextMenuStripGraph";
            this.toolTip1.SetToolTip(this.contextMenuStripGraph, resources.GetString("contextMenuStripGraph.ToolTip"));
            // 
            // zoomResetToolStripMenuItem
            // 
            resources.ApplyResources(this.zoomResetToolStripMenuItem, "zoomResetToolStripMenuItem");
            this.zoomResetToolStripMenuItem.Name = "zoomResetToolStripMenuItem";
            this.zoomResetToolStripMenuItem.Click += new System.EventHandler(this.ZoomResetToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // toolStripMenuItemClipboard
            // 
            resources.ApplyResources(this.toolStripMenuItemClipboard, "toolStripMenuItemClipboard");
            this.toolStripMenuItemClipboard.Image = global::DiverOffice.Gui.Properties.Resources.CopyGraphToClipboard;
            this.toolStripMenuItemClipboard.Name = "toolStripMenuItemClipboard";
            this.toolStripMenuItemClipboard.Click += new System.EventHandler(this.ToolStripMenuItemClipboard_Click);
            // 
            // copyDataToClipboardToolStripMenuItem
            // 
            resources.ApplyResources(this.copyDataToClipboardToolStripMenuItem, "copyDataToClipboardToolStripMenuItem");
            this.copyDataToClipboardToolStripMenuItem.Image = global::DiverOffice.Gui.Properties.Resources.CopyDataToClipboard;
            this.copyDataToClipboardToolStripMenuItem.Name = "copyDataToClipboardToolStripMenuItem";
            this.copyDataToClipboardToolStripMenuItem.Click += new System.EventHandler(this.CopyDataToClipboardToolStripMenuItem_Click);
            // 
            // timerKeepDxtAlive
            // 
            this.timerKeepDxtAlive.Interval = _KeepAliveInterval;
            this.timerKeepDxtAlive.Tick += new System.EventHandler(this.TimerKeepDxtAlive_Tick);
            // 
            // FormCalibrationHistory
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonResetZoom);
            this.Controls.Add(this.msChartCalibrationHistory);
            this.Controls.Add(this.panelCalibrationHistory);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStripKeepDxtAlive);
            this.KeyPreview = true;
            this.Name = "FormCalibrationHistory";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCalibrationHistory_FormClosing);
            this.Load += new System.EventHandler(this.FormCalibrationHistory_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormCalibrationHistory_KeyDown);
            this.panel1.ResumeLayout(false);
            this.statusStripKeepDxtAlive.ResumeLayout(false);
            this.statusStripKeepDxtAlive.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.msChartCalibrationHistory)).EndInit();
            this.contextMenuStripGraph.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.Button buttonCloseForm;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panelCalibrationHistory;
        private System.Windows.Forms.StatusStrip statusStripKeepDxtAlive;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBarKeepDxtAlive;
        private System.Windows.Forms.ToolStripStatusLabel toolStripLabelKeepDxtAlive;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusWarningImage;
        private System.Windows.Forms.DataVisualization.Charting.Chart msChartCalibrationHistory;
        private System.Windows.Forms.Button buttonResetZoom;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripGraph;
        private System.Windows.Forms.ToolStripMenuItem zoomResetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemClipboard;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem copyDataToClipboardToolStripMenuItem;
    }
  }
