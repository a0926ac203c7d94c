namespace DiverOffice.Gui
{
    partial class FormDiagnosticData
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDiagnosticData));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.buttonClose = new System.Windows.Forms.Button();
            this.chartDiagnosticData = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.contextMenuStripGraph = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyGraphToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyDataToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.checkBoxAutoExport = new System.Windows.Forms.CheckBox();
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonResetZoom = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.infoIcon = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripDataSavedAs = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripFilename = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripCopyButton = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.chartDiagnosticData)).BeginInit();
            this.contextMenuStripGraph.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // chartDiagnosticData
            // 
            chartArea1.Name = "ChartArea1";
            this.chartDiagnosticData.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.chartDiagnosticData.Legends.Add(legend1);
            resources.ApplyResources(this.chartDiagnosticData, "chartDiagnosticData");
            this.chartDiagnosticData.Name = "chartDiagnosticData";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chartDiagnosticData.Series.Add(series1);
            this.chartDiagnosticData.AxisViewChanged += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ViewEventArgs>(this.ChartDiagnosticData_AxisViewChanged);
            this.chartDiagnosticData.CustomizeLegend += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.CustomizeLegendEventArgs>(this.ChartDiagnosticData_CustomizeLegend);
            this.chartDiagnosticData.DoubleClick += new System.EventHandler(this.ChartDiagnosticData_DoubleClick);
            this.chartDiagnosticData.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ChartDiagnosticData_MouseDown);
            // 
            // contextMenuStripGraph
            // 
            this.contextMenuStripGraph.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyGraphToClipboardToolStripMenuItem,
            this.copyDataToClipboardToolStripMenuItem});
            this.contextMenuStripGraph.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStripGraph, "contextMenuStripGraph");
            // 
            // copyGraphToClipboardToolStripMenuItem
            // 
            this.copyGraphToClipboardToolStripMenuItem.Image = global::DiverOffice.Gui.Properties.Resources.CopyGraphToClipboard;
            this.copyGraphToClipboardToolStripMenuItem.Name = "copyGraphToClipboardToolStripMenuItem";
            resources.ApplyResources(this.copyGraphToClipboardToolStripMenuItem, "copyGraphToClipboardToolStripMenuItem");
            this.copyGraphToClipboardToolStripMenuItem.Click += new System.EventHandler(this.CopyGraphToClipboardToolStripMenuItem_Click);
            // 
            // copyDataToClipboardToolStripMenuItem
            // 
            this.copyDataToClipboardToolStripMenuItem.Image = global::DiverOffice.Gui.Properties.Resources.CopyDataToClipboard;
            this.copyDataToClipboardToolStripMenuItem.Name = "copyDataToClipboardToolStripMenuItem";
            resources.ApplyResources(this.copyDataToClipboardToolStripMenuItem, "copyDataToClipboardToolStripMenuItem");
            this.copyDataToClipboardToolStripMenuItem.Click += new System.EventHandler(this.CopyDataToClipboardToolStripMenuItem_Click);
            // 
            // panelButtons
            // 
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Controls.Add(this.checkBoxAutoExport);
            this.panelButtons.Controls.Add(this.buttonExport);
            this.panelButtons.Controls.Add(this.buttonClose);
            this.panelButtons.Name = "panelButtons";
            // 
            // checkBoxAutoExport
            // 
            resources.ApplyResources(this.checkBoxAutoExport, "checkBoxAutoExport");
            this.checkBoxAutoExport.Name = "checkBoxAutoExport";
            this.checkBoxAutoExport.UseVisualStyleBackColor = true;
            this.checkBoxAutoExport.CheckedChanged += new System.EventHandler(this.CheckBoxAutoExport_CheckedChanged);
            // 
            // buttonExport
            // 
            resources.ApplyResources(this.buttonExport, "buttonExport");
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.ButtonExport_Click);
            // 
            // buttonResetZoom
            // 
            resources.ApplyResources(this.buttonResetZoom, "buttonResetZoom");
            this.buttonResetZoom.Image = global::DiverOffice.Gui.Properties.Resources.ZoomReset16;
            this.buttonResetZoom.Name = "buttonResetZoom";
            this.buttonResetZoom.UseVisualStyleBackColor = true;
            this.buttonResetZoom.Click += new System.EventHandler(this.ButtonResetZoom_Click);
            // 
            // statusStrip1
            // 
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.infoIcon,
            this.toolStripDataSavedAs,
            this.toolStripFilename,
            this.toolStripCopyButton});
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.ShowItemToolTips = true;
            this.statusStrip1.SizingGrip = false;
            // 
            // infoIcon
            // 
            this.infoIcon.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.infoIcon.Image = global::DiverOffice.Gui.Properties.Resources.Info16;
            this.infoIcon.Name = "infoIcon";
            resources.ApplyResources(this.infoIcon, "infoIcon");
            // 
            // toolStripDataSavedAs
            // 
            this.toolStripDataSavedAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDataSavedAs.Name = "toolStripDataSavedAs";
            resources.ApplyResources(this.toolStripDataSavedAs, "toolStripDataSavedAs");
            // 
            // toolStripFilename
            // 
            this.toolStripFilename.Name = "toolStripFilename";
            resources.ApplyResources(this.toolStripFilename, "toolStripFilename");
            // 
            // toolStripCopyButton
            // 
            this.toolStripCopyButton.AutoToolTip = true;
            this.toolStripCopyButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripCopyButton.Image = global::DiverOffice.Gui.Properties.Resources.Copy16;
            this.toolStripCopyButton.Name = "toolStripCopyButton";
            resources.ApplyResources(this.toolStripCopyButton, "toolStripCopyButton");
            this.toolStripCopyButton.Click += new System.EventHandler(this.ToolStripCopyButton_Click);
            // 
            // FormDiagnosticData
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.buttonResetZoom);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.chartDiagnosticData);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormDiagnosticData";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.chartDiagnosticData)).EndInit();
            this.contextMenuStripGraph.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartDiagnosticData;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripGraph;
        private System.Windows.Forms.ToolStripMenuItem copyDataToClipboardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyGraphToClipboardToolStripMenuItem;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.Button buttonResetZoom;
        private System.Windows.Forms.CheckBox checkBoxAutoExport;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripFilename;
        private System.Windows.Forms.ToolStripStatusLabel infoIcon;
        private System.Windows.Forms.ToolStripStatusLabel toolStripDataSavedAs;
        private System.Windows.Forms.ToolStripStatusLabel toolStripCopyButton;
    }
}
