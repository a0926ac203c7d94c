/*
 * Shows a chart of a logger's stored calibration values over time, and keeps a DxT connection
 * alive while the form is open. CreateMsChart fetches the history through
 * CalibrationHistoryController, replaces the chart's series with it and styles the area: Y fixed
 * to 0.75–1.25, a dashed reference line at 1, and zooming enabled. A WinForms timer sends a
 * keep-alive request every 5 s and counts the calls; once the count reaches a limit taken from the
 * session-duration setting, or a call fails, it stops, disables Refresh and sets DxtTimedOut.
 * Pressing F6 and then double-clicking the chart swaps in a fixed five-point demo series. The
 * context menu copies the chart as a bitmap, or its data as tab-separated text, to the clipboard.
 */
namespace DiverOffice.Gui
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using DiverOffice.BL;
    using DiverOffice.Gui.Properties;

    public partial class FormCalibrationHistory : Form
    {
        #region Member variables

        /// <summary>
        /// Shared controller from GetInstance; it supplies the serial number for the title, the
        /// connected device type and the keep-alive call.
        /// </summary>
        private readonly DiverOffice.BL.LoggerController _loggerController;

        /// <summary>
        /// Passed unchanged to KeepDxtAlive on every timer tick.
        /// </summary>
        private const int TIMEOUTDIVERGATE = 1200;
        private const int _KeepAliveInterval = 5000;
        /// <summary>
        /// Maximum timer ticks per session: the setting clamped to 30–240, divided by the 5 s
        /// interval. For example, 120 gives 24 ticks, 10 is raised to 30 and gives 6, and 1000 is
        /// cut to 240 and gives 48.
        /// </summary>
        private readonly int _numberOfSuccessiveKeepAliveActionsAllowed =
            Math.Max(30, Math.Min(240, Settings.Default.CommuncationSessionDuration)) / (_KeepAliveInterval/1000);
        private int _numberOfKeepAliveActions;
        private bool _dxtTimedOut;

        /// <summary>
        /// Set by F6 in the KeyDown handler and cleared by any other key. CreateMsChart also clears
        /// it after using it for the title.
        /// </summary>
        private bool _showEasterEggData;
        private Series _calibrationHistorySeries;
        
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Timer timerKeepDxtAlive;
        #endregion

        #region Construction + Initialization

        /// <summary>
        /// InitializeComponent must run first, because CreateMsChart uses the designer's chart
        /// area, legend and series.
        /// </summary>
        public FormCalibrationHistory()
        {
            InitializeComponent();
            _loggerController = DiverOffice.BL.LoggerController.GetInstance();
            CreateMsChart();
        }

        /// <summary>
        /// Becomes true once the keep-alive limit is reached or a keep-alive call fails; nothing in
        /// this form sets it back to false.
        /// </summary>
        public bool DxtTimedOut
        {
            get { return _dxtTimedOut; }
        }
        #endregion


        ///   <summary>
        ///   Creates calibration history WindowsControl to enable multiple series.
        ///   </summary>
        private void CreateMsChart()
        {
            // On success this replaces the designer series with _calibrationHistorySeries, so
            // Series[0] below is the history series; on failure Series[0] is still the designer's
            // placeholder.
            PopulateMsChart();
            msChartCalibrationHistory.Series[0].MarkerStyle = MarkerStyle.Circle;

            msChartCalibrationHistory.Titles.Clear();
            // The title is built as "<caption> - <suffix>". CopyDataToClipboard strips the caption
            // plus the 3 characters of " - " to get back the serial number or "eegg1".
            if (_showEasterEggData)
            {
                msChartCalibrationHistory.Titles.Add(AppStrings.appStringCalibrationHistory + " - eegg1");
                _showEasterEggData = false;
            }
            else
            {
                msChartCalibrationHistory.Titles.Add(AppStrings.appStringCalibrationHistory + " - " +
                                                     _loggerController.GetSerialNumber());
            }
            msChartCalibrationHistory.Legends[0].Enabled = false;
            // Point tooltip: the X value as local short date plus long time, then a new line and
            // the Y value to two decimals.
            msChartCalibrationHistory.Series[0].ToolTip = "#VALX{" + DateTimeFormatInfo.CurrentInfo.ShortDatePattern + " " +
                                            DateTimeFormatInfo.CurrentInfo.LongTimePattern + "}" +
                                            "\n#VALY{F2}";
            _calibrationHistorySeries.ChartArea = "ChartArea1";

            // Enable cursor
            ChartArea ca1 = msChartCalibrationHistory.ChartAreas["ChartArea1"];



            // SetCursorStyle, called further down, sets IsUserEnabled back to false, so that later
            // value is the one the chart keeps.
            ca1.CursorX.IsUserEnabled = true;
            ca1.CursorX.IsUserSelectionEnabled = true;


            double startTime = 37000; // Default start time if there are no data
            double endTime = 37000;   // Default end time if there are no data
            // Points are added in ascending date order, so the first and last points give the time
            // range in days (chart X values for DateTime are OLE dates).
            if (_calibrationHistorySeries.Points.Count > 0)
            {
                startTime = _calibrationHistorySeries.Points[0].XValue;
                endTime = _calibrationHistorySeries.Points[_calibrationHistorySeries.Points.Count - 1].XValue;

            }

            // With no points or a single point the span is zero, so 0.1 day is used instead, which
            // picks the time-only label format.
            if (startTime == endTime)
            {
                SetAreaStyle(ca1, 0.1);
            }
            else
            {
                SetAreaStyle(ca1, endTime - startTime);
            }

            // SetAreaStyle replaced the label style with one that has Enabled = false, so labels
            // must be switched on again after it, not before.
            ca1.AxisX.LabelStyle.Enabled = true;
            ca1.AxisY.Minimum = 0.75;
            ca1.AxisY.Maximum = 1.25;
            DrawReferenceLine(ca1);

            SetZoomProperties(ca1);
            SetCursorStyle(ca1);

            msChartCalibrationHistory.Invalidate();
        }


        /// <summary>
        /// Adds a dashed green horizontal line at Y = 1, clipped to the given area and stretching
        /// across its full width. Each call adds another annotation; Refresh calls it again through
        /// CreateMsChart.
        /// </summary>
        private void DrawReferenceLine(ChartArea ca1)
        {
            //Draw a reference line
            var refLine = new HorizontalLineAnnotation
            {
                ClipToChartArea = ca1.Name,
                AxisY = ca1.AxisY,
                IsInfinitive = true,
                LineWidth = 1,
                LineDashStyle = ChartDashStyle.Dash,
                LineColor = Color.Green,
                AnchorY = 1
            };
            msChartCalibrationHistory.Annotations.Add(refLine);
        }


        #region Methods
        /// <summary>
        /// Shows a message box when no history is returned, reports communication errors and other
        /// exceptions, and restores the cursor in every case.
        /// </summary>
        private void PopulateMsChart()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (CreateCalibrationHistorySeries())
                {
                    msChartCalibrationHistory.Series.Clear();
                    msChartCalibrationHistory.Series.Add(_calibrationHistorySeries);
                }
                else
                {
                    MessageBox.Show(AppStrings.appMsgCalibrationNoHistoryData, ResourceManagerWrapper.MessageBoxTitle,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
            }
            catch (CommunicationException ce)
            {
                ResourceManagerWrapper.ShowCommunicationError(ce);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCustomError(ex.Message, ex.Message, ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns true when a series was built, either from the demo values or from the
        /// controller. Returns false when the controller reports failure, leaving
        /// _calibrationHistorySeries as a new empty series.
        /// </summary>
        private bool CreateCalibrationHistorySeries()
        {
            _calibrationHistorySeries = new Series {ChartType = SeriesChartType.Line};
            if (_showEasterEggData)
            {
                // Demo points are dated 30 days apart: nMonth starts at 6, so dates are now minus
                // 180, 150, 120, 90 and 60 days, with the values in array order.
                double[] valueArray = { 1, 1.05, 0.97, 0.99, 1.07 };
                int nMonth = valueArray.Length + 1;
                foreach (var val in valueArray)
                {
                    DateTime date = DateTime.Now.AddDays(-30*nMonth--);
                    _calibrationHistorySeries.Points.AddXY(date, val);
                }

                return true;
            }


            CalibrationHistoryController calibrationHistoryController =
                CalibrationHistoryController.GetInstance();

            // The controller fills this table, which must have exactly these column names and
            // types because they are read back below.
            DataTable dtbl = new DataTable();
            dtbl.Columns.Add("Value", typeof(double));
            dtbl.Columns.Add("DateAndTime", typeof(DateTime));

            if (!calibrationHistoryController.GetCalibrationHistory(dtbl))
            {
                return false;
            }

            // Sorting the default view by DateAndTime keeps the points in ascending date order,
            // which CreateMsChart relies on when it reads the first and last X values.
            dtbl.DefaultView.Sort = "DateAndTime";
            foreach (DataRowView drow in dtbl.DefaultView)
            {
                var value = Convert.ToDouble((drow["Value"]));
                var date = (DateTime) (drow["DateAndTime"]);
                _calibrationHistorySeries.Points.AddXY(date, value);
            }

            return true;
        }

        /// <summary>
        /// Allows zoom by selecting a range on X; the scroll bar is drawn inside the plot area.
        /// </summary>
        private static void SetZoomProperties(ChartArea ca)
        {
            ca.AxisX.ScaleView.Zoomable = true;
            ca.AxisX.ScrollBar.IsPositionedInside = true;

        }

        private static void SetCursorStyle(ChartArea ca)
        {
            ca.CursorX.IsUserEnabled = false;
            ca.CursorX.IsUserSelectionEnabled = true;
           ca.CursorY.IsUserEnabled = false;
            ca.CursorY.IsUserSelectionEnabled = true;
        }

        /// <summary>
        /// timeSpan is in days and only chooses the X label format. The 0.001 intervals let the
        /// cursor and scrolling move in very small steps.
        /// </summary>
        private static void SetAreaStyle(ChartArea ca, double timeSpan)
        {


            ca.CursorX.LineDashStyle = ChartDashStyle.Dash;
            ca.CursorY.LineDashStyle = ChartDashStyle.Dash;
            ca.CursorX.LineColor = Color.YellowGreen;
            ca.CursorY.LineColor = Color.YellowGreen;
            ca.AxisY.IsStartedFromZero = false;
            ca.CursorX.Interval = 0.001;
            ca.CursorY.Interval = 0.001;
            ca.AxisX.ScaleView.SmallScrollMinSize = 0.001;
            ca.AxisY.ScaleView.SmallScrollMinSize = 0.001;

            LabelStyle lbs = new LabelStyle
                                 {
                                     //Don't show the X axis labels
                                     Enabled = false,
                                     Format = GetDateTimeFormatChart(timeSpan)
                                 };
            ca.AxisX.LabelStyle = lbs;
        }

        /// <summary>
        /// Example: a span under 1 day gives the time only, 3 days gives date and time, and 5 or
        /// more gives the date only.
        /// </summary>
        private static string GetDateTimeFormatChart(double timeSpan)
        {
            string localizedFormatString = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
            if (timeSpan < 1) 
            {
                localizedFormatString = DateTimeFormatInfo.CurrentInfo.LongTimePattern;
            }
            else if (timeSpan < 5)
            {
                localizedFormatString = DateTimeFormatInfo.CurrentInfo.ShortDatePattern + " " +
                                        DateTimeFormatInfo.CurrentInfo.LongTimePattern;
            }
            return localizedFormatString;
        }
        #endregion

        /// <summary>
        /// Switching keep-alive off and on around the rebuild resets the tick count, so each
        /// refresh starts a full session. After a timeout, Refresh is disabled, so this cannot
        /// restart the timer.
        /// </summary>
        private void ButtonRefresh_Click(object sender, EventArgs e)
        {
            DxtKeepAliveOn_Off(false);
            CreateMsChart();
            DxtKeepAliveOn_Off(true);
        }

        #region Handling DxT timeout

        /// <summary>
        /// The label shows the whole session in seconds, for example 5000 × 24 / 1000 = 120.
        /// </summary>
        private void InitTimeoutStatusBar()
        {
            timerKeepDxtAlive.Interval = _KeepAliveInterval;
            toolStripProgressBarKeepDxtAlive.Value = 100;
            toolStripStatusWarningImage.Visible = false;
            toolStripLabelKeepDxtAlive.Text = String.Format(AppStrings.appDxtTimeout,
                _KeepAliveInterval * _numberOfSuccessiveKeepAliveActionsAllowed / 1000);
        }

        /// <summary>
        /// A call is made only while the count is below limit − 1. With a limit of 24, ticks 1–23
        /// each call and raise the count to 1–23; on the 24th tick no call is made, lflag stays
        /// false and the form times out. A thrown exception or a false result also goes to the
        /// timeout branch. Because of &amp;&amp;, the count is only incremented when the call
        /// succeeded.
        /// </summary>
        private void TimerKeepDxtAlive_Tick(object sender, EventArgs e)
        {
            bool lflag = false;
            try
            {
                if (_numberOfKeepAliveActions < _numberOfSuccessiveKeepAliveActionsAllowed - 1)
                {
                    lflag = _loggerController.KeepDxtAlive(TIMEOUTDIVERGATE);
                }
            }
            catch
            {
            }
            finally
            {
                if (lflag.Equals(true) && ++_numberOfKeepAliveActions < _numberOfSuccessiveKeepAliveActionsAllowed)
                {
                    // Remaining share of the session. With a count of 6 of 24: 100 − 600/24 = 75
                    // %, and the label shows 5000 × 18 / 1000 = 90 s.
                    int percentage = 100 -
                                     100 * _numberOfKeepAliveActions / _numberOfSuccessiveKeepAliveActionsAllowed;
                    if (percentage > 100)
                        percentage = 100;
                    if (percentage < 0)
                        percentage = 0;
                    toolStripProgressBarKeepDxtAlive.Value = percentage;
                    toolStripLabelKeepDxtAlive.Text = string.Format(AppStrings.appDxtTimeout,
                                                                    _KeepAliveInterval *
                                                                    (_numberOfSuccessiveKeepAliveActionsAllowed -
                                                                     _numberOfKeepAliveActions) / 1000);
                }
                else
                {
                    timerKeepDxtAlive.Stop();
                    _dxtTimedOut = true;
                    buttonRefresh.Enabled = false;
                    DxtTimeoutGuiUpdate();
                }
            }
        }

        /// <summary>
        /// Does nothing unless a DxT is connected. Each call, on or off, resets the count, the
        /// progress bar and the label, and shows or hides the status strip.
        /// </summary>
        private void DxtKeepAliveOn_Off(bool On)
        {
            if (_loggerController.ConnectedDevice.Equals(TypeOfConnectedDevice.Dxt))
            {
                timerKeepDxtAlive.Enabled = On;
                if (On)
                {
                    timerKeepDxtAlive.Start();
                }
                else
                {
                    timerKeepDxtAlive.Stop();
                }
                statusStripKeepDxtAlive.Visible = On;
                _numberOfKeepAliveActions = 0;
                toolStripProgressBarKeepDxtAlive.Value = 100;
                toolStripLabelKeepDxtAlive.Text = String.Format(AppStrings.appDxtTimeout,
                _KeepAliveInterval * _numberOfSuccessiveKeepAliveActionsAllowed / 1000);
            }
        }

        /// <summary>
        /// Replaces the countdown with the timed-out text and a warning icon, then blocks on a
        /// warning message box.
        /// </summary>
        private void DxtTimeoutGuiUpdate()
        {
            toolStripLabelKeepDxtAlive.Visible = true;
            toolStripLabelKeepDxtAlive.Text = AppStrings.appMsgDxtConnectionTimedOut;

            toolStripProgressBarKeepDxtAlive.Visible = false;

            toolStripStatusWarningImage.Visible = true;

            MessageBox.Show(AppStrings.appMsgDxtConnectionTimedOut, ResourceManagerWrapper.MessageBoxTitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);


            _dxtTimedOut = true;
        }
        #endregion
        #region Copy graph or data to clipboard

        /// <summary>
        /// Renders the chart as a BMP into memory and places a Bitmap built from that stream on the
        /// clipboard; errors are shown to the user.
        /// </summary>
        void CopyGraphToClipboard()
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    msChartCalibrationHistory.SaveImage(ms, ChartImageFormat.Bmp);
                    Clipboard.SetImage(new Bitmap(ms));
                }
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
        }

        /// <summary>
        /// Builds a header line "&lt;date/time caption&gt;\t&lt;serial&gt;", then one line per
        /// point with its local date and time and its value to three decimals, separated by a tab.
        /// Any exception is ignored, so the clipboard is then left unchanged, and the cursor is
        /// restored either way.
        /// </summary>
        void CopyDataToClipboard()
        {
            Cursor.Current = Cursors.WaitCursor;
            StringBuilder sb = new StringBuilder("");
            try
            {
                string title = msChartCalibrationHistory.Titles[0].Text.Substring(AppStrings.appStringCalibrationHistory.Length + 3);
                sb.Append(AppStrings.appDateTime + "\t" + title);
                int i = 0;
                var seriesCount = msChartCalibrationHistory.Series[0].Points.Count;

                for (; i < seriesCount; i++)
                {
                    sb.AppendLine();
                    //for now just one series
                    sb.Append(DateTime.FromOADate(msChartCalibrationHistory.Series[0].Points[i].XValue).ToString(
                        DateTimeFormatInfo.CurrentInfo.ShortDatePattern + " " +
                        DateTimeFormatInfo.CurrentInfo.LongTimePattern));
                    for (int j = 0; j < msChartCalibrationHistory.Series.Count; j++)
                    {
                        sb.Append("\t" + _calibrationHistorySeries.Points[i].YValues[0].ToString("F3"));
                    }
                }

                Clipboard.SetText(sb.ToString());
            }
            catch (Exception)
            {
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            
        }

        #endregion
        #region Event handler Methods

        /// <summary>
        /// The status bar must be initialised before keep-alive is started, because starting only
        /// resets the count, progress bar and label.
        /// </summary>
        private void FormCalibrationHistory_Load(object sender, EventArgs e)
        {
            InitTimeoutStatusBar();
            DxtKeepAliveOn_Off(true);
        }
        private void ResetZoom()
        {
            foreach (ChartArea ca in msChartCalibrationHistory.ChartAreas)
            {
                // Undoes up to 32767 stacked zoom views on each axis, which returns to the full
                // view.
                ca.AxisX.ScaleView.ZoomReset(32767);
                ca.AxisY.ScaleView.ZoomReset(32767);
            }
            buttonResetZoom.Visible = false;
        }

        /// <summary>
        /// Stops the timer so no keep-alive calls run after the form closes.
        /// </summary>
        private void FormCalibrationHistory_FormClosing(object sender, FormClosingEventArgs e)
        {
            DxtKeepAliveOn_Off(false);
        }

        private void ButtonCloseForm_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ButtonHelp_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.70.html");
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowBLCustomError(AppStrings.appMsgHelpFileNotFound, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// KeyPreview is on, so the form sees keys before its child controls do. Any key other than
        /// F6 clears the demo flag.
        /// </summary>
        private void FormCalibrationHistory_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                ButtonHelp_Click(sender, e);
            }
            _showEasterEggData = (e.KeyCode == Keys.F6); 
        }
        private void ButtonResetZoom_Click(object sender, EventArgs e)
        {
            ResetZoom();
        }

        #endregion

        #region Event handling msCharts

        private void MsChartCalibrationHistory_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The menu is shown relative to the form, so the screen position is converted to
                // form client coordinates.
                Point p = PointToClient(Control.MousePosition);
                contextMenuStripGraph.Show(this, p);
            }
        }

        /// <summary>
        /// After F6, a double-click rebuilds the chart with demo data. Otherwise it resets the zoom
        /// only if a zoom is active, which is shown by the reset button being visible.
        /// </summary>
        private void MsChartCalibrationHistory_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (_showEasterEggData)
            {
                CreateMsChart();
            }
            else if (buttonResetZoom.Visible)
            {
                ResetZoom();
            }
        }

        private void MsChartCalibrationHistory_AxisViewChanged(object sender, ViewEventArgs e)
        {
            // Any zoom or scroll shows the reset button; ResetZoom hides it again.
            buttonResetZoom.Visible = true;
        }

        private void ZoomResetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (buttonResetZoom.Visible)
            {
                ResetZoom();
            }
        }

        private void ToolStripMenuItemClipboard_Click(object sender, EventArgs e)
        {
            CopyGraphToClipboard();
        }

        private void CopyDataToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyDataToClipboard();
        }
        #endregion

        #region Dispose, Clean up

        /// <summary>
        /// Disposing the container also disposes the tooltip, the timer and the context menu
        /// created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
