/*
 * Shows diagnostic time series from a logger in one chart, where users can zoom, hide series, copy
 * and export to CSV. The constructor parses the raw bytes once into m_allTimeSeries, and that data
 * drives both the chart and every CSV export. PopulateMsChart rebuilds the chart in a fixed order:
 * clear, legend, areas, title, then series, because series are bound to areas by name. Clicking a
 * legend item toggles a series and then recomputes which areas are visible. A right-click records
 * the chart area under the mouse in m_clickedChartArea, which limits what the data copy includes.
 */
using DiverOffice.BL;
using DiverOffice.Gui.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace DiverOffice.Gui
{
    public partial class FormDiagnosticData : Form
    {
        /// <summary>
        /// These names do two jobs: each is the name of a chart area, and each is a substring that
        /// AddDataToChart looks for in series keys to route them to that area.
        /// </summary>
        private const string CHARTAREA_BATTERY = "battery_voltage";
        private const string CHARTAREA_RH = "relative_humidity";
        private const string CHARTAREA_TEMP = "temperature";

        private const string DIAGNOSTIC_DATA_FOLDER = "DiagnosticData";

        /// <summary>
        /// Maps each series key to its points. It is filled once in the constructor and only read
        /// afterwards, by the chart and by the CSV writers.
        /// </summary>
        private readonly Dictionary<string, List<DiagnosticDataController.DataPoint>> m_allTimeSeries;
        private readonly string m_graphTitle;
        private readonly string m_serialNo;

        /// <summary>
        /// Holds either "all" or the name of the chart area under the last right-click.
        /// CopyDataToClipboard uses it to include only that area's series.
        /// </summary>
        private string m_clickedChartArea = "all";

        public FormDiagnosticData(byte[] diagnosticData, DateTime calibrationDate, string serialNo, string diverTypeInfo)
        {
            this.InitializeComponent();

            // The handler is detached while the saved setting is loaded. Otherwise setting Checked
            // would save the setting again and, when it is true, show the export-now prompt before
            // the form even opens.
            this.checkBoxAutoExport.CheckedChanged -= this.CheckBoxAutoExport_CheckedChanged;
            this.checkBoxAutoExport.Checked = Settings.Default.AutoExportDiagnosticData;

            DiagnosticDataController controller = DiagnosticDataController.GetInstance();

            this.m_allTimeSeries = controller.ParseDiagnosticDataToList(diagnosticData, calibrationDate);
            this.m_graphTitle = diverTypeInfo + "  -  " + serialNo;
            this.m_serialNo = serialNo;


            // The chart is built before auto-export runs, but the export reads m_allTimeSeries
            // directly, so its output does not depend on the chart.
            this.PopulateMsChart();

            this.checkBoxAutoExport.CheckedChanged += this.CheckBoxAutoExport_CheckedChanged;

            // Auto-export runs inside the constructor, so the status strip already shows the file
            // path when the form first appears.
            if (Settings.Default.AutoExportDiagnosticData)
            {
                this.AutoExportDiagnosticData();
            }

        }


        /// <summary>
        /// Returns a DiagnosticData subfolder of the project export folder, creating it if needed.
        /// Both the automatic and the manual export start from this folder.
        /// </summary>
        private static string GetDiagnosticDataExportFolder()
        {
            string exportFolder = Path.Combine(ProjectController.Instance.GetExportFolderName(),
                                    DIAGNOSTIC_DATA_FOLDER);

            if (!Directory.Exists(exportFolder))
            {
                Directory.CreateDirectory(exportFolder);
            }

            return exportFolder;
        }

        /// <summary>
        /// Shared look for all three areas. A cursor interval of 0.0001 lets selections fall
        /// between whole units; on the X axis, which holds OLE dates in days, that is about 8.6
        /// seconds. X labels are switched off here, and SetChartAreas and ShowHideChartAreas turn
        /// them back on for one area only.
        /// </summary>
        private static void SetAreaStyle(ChartArea ca)
        {
            ca.CursorX.LineDashStyle = ChartDashStyle.Dash;
            ca.CursorY.LineDashStyle = ChartDashStyle.Dash;
            ca.CursorX.LineColor = System.Drawing.Color.YellowGreen;
            ca.CursorY.LineColor = System.Drawing.Color.YellowGreen;
            ca.AxisY.IsStartedFromZero = false;
            ca.CursorX.Interval = 0.0001;
            ca.CursorY.Interval = 0.0001;
            ca.AxisX.ScaleView.SmallScrollMinSize = 0.0001;
            ca.AxisY.ScaleView.SmallScrollMinSize = 0.0001;
            ca.AxisY.ScrollBar.Enabled = false;
            LabelStyle ls = new LabelStyle
            {
                Enabled = false
            };
            ca.AxisX.LabelStyle = ls;
            // Y labels show at most four decimals, for example 3.6 or 21.1234.
            ca.AxisY.LabelStyle.Format = "{0.####}";
            ca.BorderDashStyle = ChartDashStyle.Solid;
        }
        /// <summary>
        /// Builds one FastLine series per entry in m_allTimeSeries, using the key as the series
        /// name. SetChartAreas must have run first, because each series is assigned to an area by
        /// that area's name.
        /// </summary>
        private void AddDataToChart()
        {
            this.chartDiagnosticData.Series.Clear();

            foreach (KeyValuePair<string, List<DiagnosticDataController.DataPoint>> serie in this.m_allTimeSeries)
            {
                string key = serie.Key.ToString();
                Series s = new Series
                {
                    ChartType = SeriesChartType.FastLine,
                    LegendText = key,
                    XValueType = ChartValueType.DateTime,
                    Name = key,
                    ToolTip = "#VALX{" + DateTimeFormatInfo.CurrentInfo.ShortDatePattern + "}\n#VALY{F2} "
                };

                // Known keys get a short legend text. Any other key keeps its raw key as the
                // legend text.
                switch (key)
                {
                    case "battery_voltage_min":
                        s.LegendText = "Vbat (min)";
                        break;
                    case "battery_voltage_max":
                        s.LegendText = "Vbat (max)";
                        break;
                    case "temperature_min":
                        s.LegendText = "Temp (min)";
                        break;
                    case "temperature_max":
                        s.LegendText = "Temp (max)";
                        break;
                    case "relative_humidity_min":
                        s.LegendText = "RH (min)";
                        break;
                    case "relative_humidity_max":
                        s.LegendText = "RH (max)";
                        break;
                }

                foreach (DiagnosticDataController.DataPoint point in serie.Value)
                {
                    // Timestamps are stored as OLE Automation dates (days as a double).
                    // CopyDataToClipboard converts them back with FromOADate.
                    s.Points.AddXY(point.Timestamp.ToOADate(), point.Value);
                }

                this.chartDiagnosticData.Series.Add(s);

                // Routing is by substring, and humidity is checked first. For example,
                // "temperature_min" goes to the temperature area, and a key containing neither
                // substring falls back to the battery area.
                string chartArea = CHARTAREA_BATTERY;
                if (key.IndexOf(CHARTAREA_RH, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    chartArea = CHARTAREA_RH;
                }
                else if (key.IndexOf(CHARTAREA_TEMP, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    chartArea = CHARTAREA_TEMP;
                }

                this.chartDiagnosticData.Series[key].ChartArea = chartArea;
            }
        }




        /// <summary>
        /// Writes every series to a timestamped file without asking the user. Any exception is
        /// shown as a warning and not rethrown, so the constructor and the checkbox handler still
        /// finish.
        /// </summary>
        private void AutoExportDiagnosticData()
        {
            try
            {
                string exportFolder = GetDiagnosticDataExportFolder();
                string csvFileName = this.GetCsvFilename();

                DiagnosticDataController.WriteDiagnosticDataToCsv(this.m_allTimeSeries, Path.Combine(exportFolder, csvFileName));

                this.ShowStatusWithExportedFilename(Path.Combine(exportFolder, csvFileName));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// ExportDataToCsv returns an empty string when the dialog is cancelled or the write fails,
        /// so the status strip changes only after a successful export.
        /// </summary>
        private void ButtonExport_Click(object sender, EventArgs e)
        {
            string exportedFilename = this.ExportDataToCsv();
            if (string.IsNullOrEmpty(exportedFilename) == false)
            {
                this.ShowStatusWithExportedFilename(exportedFilename);
            }
        }

        private void ButtonResetZoom_Click(object sender, EventArgs e)
        {
            this.ResetZoom();
        }

        /// <summary>
        /// ChartArea.Position is given in percent of the chart. This converts it to client pixels.
        /// For example, an 800x600 chart with an area at X=10, Width=80 gives x=80 px and width=640
        /// px.
        /// </summary>
        private System.Drawing.RectangleF ChartAreaClientRectangle(Chart chart, ChartArea CA)
        {
            System.Drawing.RectangleF caAR = CA.Position.ToRectangleF();
            float chartAreaRatioWidh = chart.ClientSize.Width / 100f;
            float chartAreaRatioHeight = chart.ClientSize.Height / 100f;
            return new System.Drawing.RectangleF(chartAreaRatioWidh * caAR.X, chartAreaRatioHeight * caAR.Y, chartAreaRatioWidh * caAR.Width, chartAreaRatioHeight * caAR.Height);
        }

        /// <summary>
        /// Any zoom or scroll on any area makes the reset button visible. ResetZoom hides it again.
        /// </summary>
        private void ChartDiagnosticData_AxisViewChanged(object sender, ViewEventArgs e)
        {
            if (this.m_clickedChartArea.ToString(CultureInfo.InvariantCulture) == "all")
            {
                this.buttonResetZoom.Visible = true;
            }
            else
            {
                this.buttonResetZoom.Visible = true;
            }
        }

        /// <summary>
        /// Rebuilds the legend from the current series on each redraw. Disabled series keep their
        /// entry, drawn at alpha 100 of 255, so they can be clicked to bring them back.
        /// </summary>
        private void ChartDiagnosticData_CustomizeLegend(object sender, CustomizeLegendEventArgs e)
        {
            e.LegendItems.Clear();

            foreach (Series item in this.chartDiagnosticData.Series)
            {
                // SeriesName links the entry back to its series. ShowHideSeries reads it when the
                // user clicks this legend item.
                LegendItem legendItem = new LegendItem
                {
                    SeriesName = item.Name,
                    ImageStyle = LegendImageStyle.Rectangle,
                    BorderColor = System.Drawing.Color.Transparent,
                    Name = item.Name + "_legend_item"
                };
                legendItem.Cells.Add(LegendCellType.Text, item.LegendText, System.Drawing.ContentAlignment.MiddleLeft);

                if (item.Enabled)
                {
                    legendItem.Color = item.Color;
                }
                else
                {
                    legendItem.Color = System.Drawing.Color.FromArgb(100, item.Color);
                }

                e.LegendItems.Add(legendItem);
            }
        }
        private void ChartDiagnosticData_DoubleClick(object sender, EventArgs e)
        {
            this.ResetZoom();
        }

        /// <summary>
        /// A right-click records which area was clicked and opens the context menu. A left-click on
        /// a legend item toggles that item's series.
        /// </summary>
        private void ChartDiagnosticData_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                foreach (ChartArea chartArea in this.chartDiagnosticData.ChartAreas)
                {
                    // This resets to "all" on every pass and stops at the first area that contains
                    // the point, so a click outside every area leaves "all".
                    this.m_clickedChartArea = "all";
                    if (this.ChartAreaClientRectangle(this.chartDiagnosticData, chartArea).Contains(e.Location))
                    {
                        this.m_clickedChartArea = chartArea.Name;
                        break;
                    }
                }

                // The menu is shown relative to the form, so the cursor's screen position is
                // converted to form coordinates rather than chart coordinates.
                System.Drawing.Point point = PointToClient(Cursor.Position);
                this.contextMenuStripGraph.Show(this, point);
            }
            else if (e.Button == MouseButtons.Left)
            {
                HitTestResult hitResult = this.chartDiagnosticData.HitTest(e.X, e.Y);
                if (hitResult == null)
                {
                    return;
                }

                if (hitResult.Object is LegendItem legendItem)
                {
                    this.ShowHideSeries(legendItem);
                }

            }
        }

        /// <summary>
        /// The new state is saved immediately. Only turning the option on offers an immediate
        /// export; declining still keeps the setting for the next time the form opens.
        /// </summary>
        private void CheckBoxAutoExport_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.AutoExportDiagnosticData = this.checkBoxAutoExport.Checked;
            Settings.Default.Save();

            if (this.checkBoxAutoExport.Checked)
            {
                if (DialogResult.Yes == MessageBox.Show(AppStrings.appMsgSaveDiagnosticDataNow, AppStrings.appDownloadDiagnosticData,
                                                        MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
                {
                    this.AutoExportDiagnosticData();
                }
            }
        }

        /// <summary>
        /// This also removes the designer's placeholder area, legend and series, so only the areas
        /// added in SetChartAreas remain.
        /// </summary>
        private void ClearCharts()
        {
            this.chartDiagnosticData.Series.Clear();
            this.chartDiagnosticData.ChartAreas.Clear();
            this.chartDiagnosticData.Legends.Clear();
            this.chartDiagnosticData.Titles.Clear();
        }

        /// <summary>
        /// Builds tab-separated text: a header of legend texts, then one row per point of the first
        /// series with each included series read at the same index. This means the included series
        /// must have at least as many points as the first one. Any exception, including one when
        /// there are no series, leaves the clipboard unchanged.
        /// </summary>
        private void CopyDataToClipboard()
        {
            this.Cursor = Cursors.WaitCursor;

            string str = "date";
            try
            {
                foreach (Series item in this.chartDiagnosticData.Series)
                {
                    if ((item.ChartArea == this.m_clickedChartArea) || (this.m_clickedChartArea == "all"))
                    {
                        str += "\t" + item.LegendText;
                    }
                }

                str += "\n";

                int count = this.chartDiagnosticData.Series[0].Points.Count;

                for (int i = 0; i < count; i++)
                {
                    // Dates use the current culture's short date pattern, so rows sharing a day
                    // have the same date text.
                    str += DateTime.FromOADate(this.chartDiagnosticData.Series[0].Points[i].XValue).ToString(DateTimeFormatInfo.CurrentInfo.ShortDatePattern);

                    for (int j = 0; j < this.chartDiagnosticData.Series.Count; j++)
                    {
                        if ((this.chartDiagnosticData.Series[j].ChartArea == this.m_clickedChartArea) || (this.m_clickedChartArea == "all"))
                        {
                            str += "\t" + this.chartDiagnosticData.Series[j].Points[i].YValues[0].ToString("F2");
                        }
                    }
                    str += "\n";
                }
                Clipboard.SetText(str);
            }
            catch (Exception)
            {
                // Do nothing
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void CopyDataToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.CopyDataToClipboard();
        }

        /// <summary>
        /// Renders the chart as a bitmap into memory and puts that image on the clipboard. Failures
        /// go to the common error display.
        /// </summary>
        private void CopyGraphToClipboard()
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    this.chartDiagnosticData.SaveImage(ms, ChartImageFormat.Bmp);
                    Clipboard.SetImage(new System.Drawing.Bitmap(ms));
                }
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
        }

        private void CopyGraphToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.CopyGraphToClipboard();
        }
        /// <summary>
        /// Opens a save dialog in the diagnostic export folder with a suggested timestamped name.
        /// It returns the chosen path after a successful write, or an empty string otherwise.
        /// </summary>
        private string ExportDataToCsv()
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                InitialDirectory = GetDiagnosticDataExportFolder(),
                Title = AppStrings.appExportDiagnosticData,
                Filter = AppStrings.appExportManualMeasurementsToCsvFile,
                FileName = this.GetCsvFilename()
            })
            {
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {

                    try
                    {
                        DiagnosticDataController.WriteDiagnosticDataToCsv(this.m_allTimeSeries, saveFileDialog.FileName);

                        // The folder prompt comes before the return, so the status strip is
                        // updated only after the user answers it.
                        this.OpenCsvFileFolder(saveFileDialog.FileName);

                        return saveFileDialog.FileName;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// The name combines the serial number with the local time to the second, for example
        /// Diagnostic_&lt;serial&gt;_&lt;14 digits&gt;.csv. Two exports in the same second get the
        /// same name.
        /// </summary>
        private string GetCsvFilename()
        {
            // Get a file name to save the file as.
            string timestamp = DateTime.Now.ToString("yyyyMMddHHmmss");

            return "Diagnostic_" + this.m_serialNo + "_" + timestamp + ".csv";
        }

        /// <summary>
        /// On confirmation, Explorer opens with /select, which highlights the exported file in its
        /// folder.
        /// </summary>
        private void OpenCsvFileFolder(string csvFilename)
        {
            // Ask to open the folder with the exported file
            if (DialogResult.Yes == MessageBox.Show(AppStrings.msgExportSuccessful_OpenFolderToViewFiles,
                                                    ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo,
                                                    MessageBoxIcon.Asterisk))
            {
                this.Cursor = Cursors.WaitCursor;
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = "explorer.exe",
                    Arguments = "/select, \"" + csvFilename + "\""
                });
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The order matters: areas must exist before AddDataToChart binds series to them by name.
        /// </summary>
        private void PopulateMsChart()
        {
            this.ClearCharts();

            this.SetLegend();
            this.SetChartAreas();

            this.chartDiagnosticData.Titles.Add(this.m_graphTitle);

            this.AddDataToChart();
        }

        /// <summary>
        /// Any area whose Y minimum equals its maximum is first set back to automatic scaling
        /// (NaN). Then every stored zoom state on both axes is undone, because the count passed is
        /// large enough to clear them all.
        /// </summary>
        private void ResetZoom()
        {
            foreach (ChartArea ca in this.chartDiagnosticData.ChartAreas)
            {
                if (ca.AxisY.Minimum == ca.AxisY.Maximum)
                {
                    ca.AxisY.Minimum = Double.NaN;
                    ca.AxisY.Maximum = Double.NaN;
                }
            }

            foreach (ChartArea ca in this.chartDiagnosticData.ChartAreas)
            {
                ca.AxisX.ScaleView.ZoomReset(0x7fff);
                ca.AxisY.ScaleView.ZoomReset(0x7fff);
            }
            this.buttonResetZoom.Visible = false;
        }

        /// <summary>
        /// Battery and temperature align with the humidity area, so the three plots share X
        /// positions. Only the humidity area, which is added last and drawn lowest, shows X labels
        /// at first.
        /// </summary>
        private void SetChartAreas()
        {
            this.chartDiagnosticData.ChartAreas.Add(CHARTAREA_BATTERY);
            this.chartDiagnosticData.ChartAreas.Add(CHARTAREA_TEMP);
            this.chartDiagnosticData.ChartAreas.Add(CHARTAREA_RH);

            foreach (ChartArea ca in this.chartDiagnosticData.ChartAreas)
            {
                ca.CursorX.IsUserEnabled = true;
                ca.CursorX.IsUserSelectionEnabled = true;
                ca.CursorY.IsUserEnabled = true;
                ca.CursorY.IsUserSelectionEnabled = true;
                SetAreaStyle(ca);
            }

            this.chartDiagnosticData.ChartAreas[CHARTAREA_BATTERY].AlignWithChartArea = this.chartDiagnosticData.ChartAreas[CHARTAREA_RH].Name;
            this.chartDiagnosticData.ChartAreas[CHARTAREA_TEMP].AlignWithChartArea = this.chartDiagnosticData.ChartAreas[CHARTAREA_RH].Name;

            this.chartDiagnosticData.ChartAreas[CHARTAREA_RH].AxisX.LabelStyle = new LabelStyle() { Enabled = true };

            this.chartDiagnosticData.ChartAreas[CHARTAREA_BATTERY].AxisY.Title = AppStrings.appBatteryVoltage;
            this.chartDiagnosticData.ChartAreas[CHARTAREA_TEMP].AxisY.Title = AppStrings.appTemperatureDegC;
            this.chartDiagnosticData.ChartAreas[CHARTAREA_RH].AxisY.Title = AppStrings.appRelativeHumidity;
        }

        /// <summary>
        /// The legend is docked at the bottom. Its entries are replaced on each draw by
        /// ChartDiagnosticData_CustomizeLegend.
        /// </summary>
        private void SetLegend()
        {
            // Set up Legend
            Legend legend = new Legend
            {
                Docking = Docking.Bottom,
                BorderColor = System.Drawing.Color.Transparent
            };
            this.chartDiagnosticData.Legends.Add(legend);
        }

        /// <summary>
        /// An area is visible when at least one of its series is enabled. X labels then go to the
        /// lowest visible area.
        /// </summary>
        private void ShowHideChartAreas()
        {
            bool showBattery = false;
            bool showTemp = false;
            bool showRh = false;

            LabelStyle lsAxisVisible = new LabelStyle
            {
                Enabled = false
            };
            LabelStyle lsAxisNotVisible = new LabelStyle
            {
                Enabled = true
            };

            foreach (Series s in this.chartDiagnosticData.Series)
            {
                if (s.ChartArea == CHARTAREA_BATTERY && showBattery == false)
                {
                    // The guard lets this run only while the flag is false, and XOR with false
                    // gives s.Enabled, so the flag stays true once any series in the area is
                    // enabled.
                    showBattery = s.Enabled ^ showBattery;
                }

                if (s.ChartArea == CHARTAREA_TEMP && showTemp == false)
                {
                    showTemp = s.Enabled ^ showTemp;
                }

                if (s.ChartArea == CHARTAREA_RH && showRh == false)
                {
                    showRh = s.Enabled ^ showRh;
                }
            }

            this.chartDiagnosticData.ChartAreas[CHARTAREA_BATTERY].Visible = showBattery;
            this.chartDiagnosticData.ChartAreas[CHARTAREA_TEMP].Visible = showTemp;
            this.chartDiagnosticData.ChartAreas[CHARTAREA_RH].Visible = showRh;


            // When humidity is visible, both upper areas hide X labels and humidity keeps its own.
            // If only battery and temperature are visible, temperature shows the labels. If only
            // battery is visible, battery shows them.
            if (showRh == false)
            {
                if (showTemp == false)
                {
                    this.chartDiagnosticData.ChartAreas[CHARTAREA_BATTERY].AxisX.LabelStyle = lsAxisNotVisible;
                }
                else
                {
                    this.chartDiagnosticData.ChartAreas[CHARTAREA_BATTERY].AxisX.LabelStyle = lsAxisVisible;
                    this.chartDiagnosticData.ChartAreas[CHARTAREA_TEMP].AxisX.LabelStyle = lsAxisNotVisible;
                }
            }
            else
            {
                this.chartDiagnosticData.ChartAreas[CHARTAREA_BATTERY].AxisX.LabelStyle = lsAxisVisible;
                this.chartDiagnosticData.ChartAreas[CHARTAREA_TEMP].AxisX.LabelStyle = lsAxisVisible;
            }
        }
        /// <summary>
        /// Toggles the clicked series and recomputes area visibility. Hiding the last enabled
        /// series in an area hides the whole area.
        /// </summary>
        private void ShowHideSeries(LegendItem legendItem)
        {
            string seriesName = legendItem.SeriesName.ToString(CultureInfo.InvariantCulture);
            this.chartDiagnosticData.Series[seriesName].Enabled = !this.chartDiagnosticData.Series[seriesName].Enabled;

            this.ShowHideChartAreas();

        }

        /// <summary>
        /// Shows the status strip with the path. A null path becomes empty text.
        /// </summary>
        private void ShowStatusWithExportedFilename(string filename)
        {
            this.toolStripFilename.Text = filename ?? "";
            this.statusStrip1.Visible = true;
        }

        /// <summary>
        /// Copies the path shown in the status strip, so users can paste where the last export
        /// went.
        /// </summary>
        private void ToolStripCopyButton_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(this.toolStripFilename.Text);
        }
    }
}
