using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;

using System.IO;

using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Excel = Microsoft.Office.Interop.Excel;

#pragma warning disable IDE1006 // issue for components.. which is conditional flag..
namespace DiverOffice.Gui.Controls
{
    public partial class UserControlDataView : UserControl
    {
        /// <summary>
        /// Area names are also keys into ChartAreas. PopulateMsChart adds them in this order, so
        /// index 0 is the pressure area.
        /// </summary>
        const string CHARTAREA_PRESSURE = "DiverAndCompensatedPressure";
        const string CHARTAREA_TEMP_AND_COND = "TemperatureAndConductivity";
        /// <summary>
        /// Also the DataPropertyName of the designer's date column and the time column of the
        /// manual measurement table.
        /// </summary>
        const string COLUMNNAME4DATETIME = "date_time";
        const string MANUALMEASUREMENT = "ManualMeasurement";
        
        /// <summary>
        /// The anchor time from the last left mouse-down in a plot, which starts a range selection.
        /// </summary>
        DateTime m_dateTimeStart;
        /// <summary>
        /// Set by a click and cleared by the first primary y view change after it.
        /// </summary>
        bool m_runZoomYAxisZoomOnce;
        /// <summary>
        /// True only while AddParameterValuesToEachTimeStamp is building rows.
        /// </summary>
        bool m_loadingDataIntoDataGridView;
        private CancellationTokenSource m_cancellationTokenSource = null;

        /// <summary>
        /// The primary y view bounds at the last mouse-down, used to sync the secondary axis after
        /// a zoom.
        /// </summary>
        double m_yAxisMinimum = 0;
        double m_yAxisMaximum = 0;
       
        private DataTable m_dataSourceForDataGridView { get; set; }
        private DiverOffice.BL.PlotController m_plotController { get; set; }

        public UserControlDataView()
        {
            InitializeComponent();
            // Row numbers are painted only when the license allows it. With no license, the
            // handler is never attached.
            if (BL.ApplicationController.License?.EnableRowNumbersInDataTable ?? false) {
                dataGridViewTimeSeries.RowPostPaint += DataGridViewTimeSeries_RowPostPaint;
            }
        }

        /// <summary>
        /// Populates the data.
        /// </summary>
        /// <param name="dataSeriesId">The dataseries id.</param>
        /// <param name="locationId">The location id.</param>
        public bool PopulateData(int dataSeriesId, int locationId) {
            var ret = true;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                ClearAllControls();

                // A positive id loads one data series; zero or below merges the series of the
                // location.
                if (dataSeriesId > 0)
                    LoadDataSeries(dataSeriesId);
                else
                    LoadMergedDataSeriesOnLocation(locationId);
            }
            catch (BL.CommunicationException orex)
            {
                ret = false;
                ResourceManagerWrapper.ShowCommunicationError(orex);
            }
            catch (BL.DataBLException oex)
            {
                ret = false;
                ResourceManagerWrapper.ShowDBError(oex.Message, oex);
            }
            catch (BL.CustomBLException oex)
            {
                ret = false;
                ResourceManagerWrapper.ShowBLCustomError(oex.Message, oex);
            }
            catch (Exception ex)
            {
				ret = false;
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // For a merged location view, the outcome is whether any parameter was loaded,
            // overriding the result of the try block.
            if (dataSeriesId == 0)
                ret = m_plotController.CurrentDataSeries.ParameterList.Count > 0;

            if(!ret) {
                toolStripStatusLabelNumRecords.Text = "0";
                msChartTimeSeries.Titles.Clear();
            }
            // Searching needs rows, so the button follows the outcome.
            buttonSearch.Enabled = ret;
            return ret;
        }

        /// <summary>
        /// Gets the datetime format chart.
        /// </summary>
        /// <param name="timeSpan">The time span.</param>
        /// <returns></returns>
        private static string GetDateTimeFormatChart(double timeSpan) {
            // timeSpan is in days, as OLE Automation dates are. Under 1 day shows the time only, 1
            // up to 14 days shows date and time, and 14 days or more shows the date only. So 0.5
            // gives the long time pattern, 7 gives date and time, and 30 gives the short date.
            string ret = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
            
            //Less than a day, show time of the day
            if (timeSpan < 1) 
                ret = System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern;
            else if (timeSpan < 14) {
                ret = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern + " " + System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern;
            }

            return ret;
        }

        /// <summary>
        /// Cleans the dataHandlerControl.
        /// </summary>
        private void ClearAllControls() {
            // Chart areas, legends and titles are left for PopulateMsChart to replace.
            msChartTimeSeries.Series.Clear();
            dataGridViewTimeSeries.DataSource = null;
        }


        /// <summary>
        /// Copies the graph to the clipboard.
        /// </summary>
        private void CopyGraphToClipboard() {
            try {
                using (MemoryStream ms = new MemoryStream()) {
                    // The chart is rendered to memory as a bitmap and placed on the clipboard as
                    // an image. Failures are reported, not thrown.
                    msChartTimeSeries.SaveImage(ms, ChartImageFormat.Bmp);
                    Clipboard.SetImage(new Bitmap(ms));
                }
            }
            catch (Exception e) {
                ResourceManagerWrapper.ShowCommonError(e.Message, e);
            }
        }
        
        /// <summary>
        /// Deletes the or recover records.
        /// </summary>
        /// <param name="delete">if set to <c>true</c> [delete].</param>
        private void DeleteOrRecoverRecords(bool delete) {
            //Removes the Records in the DataSeries

            //Marks the selected records
            foreach (DataGridViewRow item in dataGridViewTimeSeries.SelectedRows) {
                // Cells[0] holds the DateTime. With full-row selection, each selected row is one
                // timestamp.
                DateTime selectedDate = (DateTime)item.Cells[0].Value;

                foreach (DiverOffice.BL.LoggerParameter loggerParameter in m_plotController.CurrentDataSeries.ParameterList) {
                    // Records are keyed by time, and the flag is set on every parameter sampled at
                    // that moment. Records are only flagged, not removed, so undelete can restore
                    // them.
                    if (loggerParameter.Records.Contains(selectedDate)) {
                        loggerParameter.Records[selectedDate].Deleted = delete;
                    }
                }
            }
            // The flags are saved first; the series is then refilled and both views are rebuilt
            // from it.
            DiverOffice.BL.DataController.GetInstance().UpdateDataSeries(m_plotController.CurrentDataSeries);

            //Reload in case we want to undelete
           
            Cursor.Current = Cursors.WaitCursor;

            try {
                m_plotController.FillCurrentDataSeries(m_plotController.CurrentDataSeries.DataSeriesID);
            }
            finally {
                Cursor.Current = Cursors.Default;
            }
            PopulateDataIntoDataGridView();
            PopulateMsChart();
        }

        /// <summary>
        /// Enables the select data from plot.
        /// </summary>
        private void EnableSelectData() {
            // The designer attaches both AxisViewChanged and MouseUp. Select mode detaches the y
            // sync on zoom and attaches range selection on mouse up; EnableZoomData does the
            // reverse.
            this.msChartTimeSeries.AxisViewChanged -= new EventHandler<ViewEventArgs>(MsChartTimeSeries_AxisViewChanged);
            this.msChartTimeSeries.MouseUp += new MouseEventHandler(this.MsChartTimeSeries_MouseUp);

            this.buttonEnableZoom.Enabled = true;
            this.buttonSelectData.Enabled = false;

            foreach (ChartArea ca in msChartTimeSeries.ChartAreas) {
                // Zoom is off on both axes, so a drag along x draws a selection that MouseUp turns
                // into selected grid rows instead of zooming.
                ca.AxisY.ScaleView.Zoomable = false;
                ca.CursorY.IsUserEnabled = false;
                ca.CursorY.IsUserSelectionEnabled = false;

                ca.AxisX.ScaleView.Zoomable = false;
                ca.CursorX.IsUserEnabled = true;
                ca.CursorX.IsUserSelectionEnabled = true;
            }
        }

        /// <summary>
        /// Enables the zoom.
        /// </summary>
        private void EnableZoomData() {
            this.msChartTimeSeries.AxisViewChanged += new EventHandler<ViewEventArgs>(MsChartTimeSeries_AxisViewChanged);
            this.msChartTimeSeries.MouseUp -= new MouseEventHandler(this.MsChartTimeSeries_MouseUp);

            this.buttonEnableZoom.Enabled = false;
            this.buttonSelectData.Enabled = true;

            foreach (ChartArea chartArea in msChartTimeSeries.ChartAreas)
            {
                SetZoomMethod(chartArea, Properties.Settings.Default.chartZoomX, Properties.Settings.Default.chartZoomY);
                chartArea.AxisX.ScaleView.Zoomable = true;
            }
        }

        /// <summary>
        /// Gets the chart title.
        /// </summary>
        /// <param name="dataseries">The dataseries.</param>
        /// <returns></returns>
        private string GetChartTitle(BL.DataSeries dataseries) {
            string title = string.Empty;
            string title2 = string.Empty;
            string title3 = string.Empty;
            int type = 0;

            // Title
            switch ((BL.DataSeriesSettings.ChartTitleOrder)dataseries.Settings.ChartTitleID1) {
                case BL.DataSeriesSettings.ChartTitleOrder.LocationName:
                    title = dataseries.LocationInformation.Name;
                    break;
                case BL.DataSeriesSettings.ChartTitleOrder.SerialNumber:
                    title = dataseries.LoggerBasic.SerialNumber;
                    break;
                case BL.DataSeriesSettings.ChartTitleOrder.PeriodStartTimeEndTime:
                    title = "[" + dataseries.Settings.StartTime.ToString() + " - " + dataseries.Settings.EndTime.ToString() + "] ";
                    break;
                case BL.DataSeriesSettings.ChartTitleOrder.None:
                default:
                    title = "";
                    type += 1;
                    break;
            }

            // Title 2
            switch ((BL.DataSeriesSettings.ChartTitleOrder)dataseries.Settings.ChartTitleID2) {
                case BL.DataSeriesSettings.ChartTitleOrder.LocationName:
                    // The second and third slots upper-case the location name; the first keeps it
                    // as stored.
                    title2 = dataseries.LocationInformation.Name.ToUpper();
                    break;
                case BL.DataSeriesSettings.ChartTitleOrder.SerialNumber:
                    title2 = dataseries.LoggerBasic.SerialNumber;
                    break;
                case BL.DataSeriesSettings.ChartTitleOrder.PeriodStartTimeEndTime:
                    title2 = " [" + dataseries.Settings.StartTime.ToString() + " - " + dataseries.Settings.EndTime.ToString() + "] ";
                    break;
                case BL.DataSeriesSettings.ChartTitleOrder.None:
                default:
                    title2 = "";
                    type += 2;
                    break;
            }

            // Title 3
            switch ((BL.DataSeriesSettings.ChartTitleOrder)dataseries.Settings.ChartTitleID3) {
                case BL.DataSeriesSettings.ChartTitleOrder.LocationName:
                    title3 = dataseries.LocationInformation.Name.ToUpper();
                    break;
                case BL.DataSeriesSettings.ChartTitleOrder.SerialNumber:
                    title3 = dataseries.LoggerBasic.SerialNumber;
                    break;
                case BL.DataSeriesSettings.ChartTitleOrder.PeriodStartTimeEndTime:
                    title3 = " [" + dataseries.Settings.StartTime.ToString() + " - " + dataseries.Settings.EndTime.ToString() + "]";
                    break;
                case BL.DataSeriesSettings.ChartTitleOrder.None:
                default:
                    title3 = "";
                    type += 4;
                    break;
            }

            // type is a bit set of the empty slots: 1 for the first, 2 for the second and 4 for
            // the third. If only the second is empty, type is 2 and the first and third titles are
            // joined with a dash. All three empty gives 7 and an empty title.
            switch (type) {
                case 0:
                    return title + " - " + title2 + " - " + title3;
                case 1:
                    return title2 + " - " + title3;
                case 2:
                    return title + " - " + title3;
                case 3:
                    return "" + title3;
                case 4:
                    return title + " - " + title2;
                case 5:
                    return title2;
                case 6:
                    return title;
                case 7:
                    return "";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns a format string, not a count. It is used in tooltips and in the labels of
        /// fixed-scale axes.
        /// </summary>
        private string GetNumberOfDecimalDigits(BL.LoggerParameter loggerParameter) {
            var numberOfDigitsY = BL.Utility.NumberOfDigitsForUnknownParameter;
            if (loggerParameter.ParameterType == BL.ParameterType.Pressure || loggerParameter.ParameterType == BL.ParameterType.CompensatedPressure) {
                numberOfDigitsY = BL.Utility.GetNumberOfDigitsForPressure(loggerParameter.RangeOnGUIUnit.ExportUnit, loggerParameter.RangeOnGUIUnit.Value);
            } else if (loggerParameter.ParameterType == BL.ParameterType.Temperature) {
                numberOfDigitsY = BL.Utility.NumberOfDigitsForTemperature;
            } else if (loggerParameter.ParameterType == BL.ParameterType.Conductivity) {
                numberOfDigitsY = BL.Utility.GetNumberOfDigitsForConductivity(loggerParameter.RangeOnGUIUnit.Value, loggerParameter.RangeOnGUIUnit.ExportUnit);
            }
            return numberOfDigitsY;
        }

        /// <summary>
        /// Loads the dataseries.
        /// </summary>
        /// <param name="dataSeriesID">The dataseries ID.</param>
        private void LoadDataSeries(int dataSeriesID) {
            m_plotController = BL.PlotController.GetInstance();

            Cursor.Current = Cursors.WaitCursor;
            try {
                m_plotController.FillCurrentDataSeries(dataSeriesID);
            }
            finally {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Refactoring of the population chart and data
        /// </summary>
        /// <param name="locationId">Id to merge</param>
        private void LoadMergedDataSeriesOnLocation(int locationId) {
            m_plotController = BL.PlotController.GetInstance();
            m_plotController.FillCurrentDataSeriesOnLocation(locationId);
        }
        
        /// <summary>
        /// Populates the data into data grid view.
        /// </summary>
        public async Task PopulateDataIntoDataGridView()
        {
            BeginShowingStatusAndProgressBar(BL.AppStrings.appStatusBarLoadingTable);

            
            // Used for formatting DataGrid with scientific number format
            IDictionary<string, BL.LoggerParameter> parametersOnGrid = new Dictionary<string, BL.LoggerParameter>();

            // Create a data format for the list
            SortedList<DateTime, object> allDateTime = this.CreateDataGridViewFormat(parametersOnGrid);

            // Create a progress mechanism to report back to main thread, we cannot use BeginInvoke/When opacity is used with window
            // Frames have problems redrawing background whilewe update screen from another thread

            var progress = new Progress<int>(ReportProgress);

            // A new source is created for each load. PopulateDataIntoChart cancels whichever
            // source is current while m_loadingDataIntoDataGridView is set.
            m_cancellationTokenSource = new CancellationTokenSource();
            try
            {
                // Add parameter values
                await this.AddParameterValuesToEachTimeStamp(allDateTime, progress, m_cancellationTokenSource.Token);
            
            } catch (OperationCanceledException)
            {
                // Cancellation comes from PopulateDataIntoChart and is not rethrown. The rows
                // added so far are still accepted, bound and counted below.
                m_cancellationTokenSource = null;
                m_loadingDataIntoDataGridView = false;
            }

            // Accept changes
            this.m_dataSourceForDataGridView.AcceptChanges();

            // Set datasource; Mono leaves the type of the designer's bound time column unset
            this.dataGridViewTextBoxColumn1.ValueType = typeof(DateTime);
            this.dataGridViewTimeSeries.DataSource = this.m_dataSourceForDataGridView;
            
            // Set scientific notation format
            this.SetParametersNumberFormat(parametersOnGrid);

            // redraw
            this.dataGridViewTimeSeries.Refresh();

            // Show number of records in
            toolStripStatusLabelNumRecords.Text = m_dataSourceForDataGridView.Rows.Count.ToString();
            
            // End showing status bar and cancel progress
            EndShowingStatusAndProgressBar();
      
        }

        /// <summary>
        /// Creates the data grid view format.
        /// </summary>
        /// <param name="parametersOnGrid">The paramenters on grid.</param>
        private SortedList<DateTime, object> CreateDataGridViewFormat(IDictionary<string, BL.LoggerParameter> parametersOnGrid)
        {
           
            this.m_dataSourceForDataGridView = new DataTable();

            // Add date time column
            this.m_dataSourceForDataGridView.Columns.Add(COLUMNNAME4DATETIME, typeof(DateTime));

            // Add all paramters as columns            
            foreach (BL.LoggerParameter loggerParameter in m_plotController.CurrentDataSeries.ParameterList)
            {
                // Add parameter as column
                DataColumn column = m_dataSourceForDataGridView.Columns.Add(ParameterNameWithUnit(loggerParameter, true), typeof(double));
                // Column names are also dictionary keys and grid header text. Two parameters with
                // the same display name would throw here or in Columns.Add above.
                parametersOnGrid.Add(column.ColumnName, loggerParameter);
            }
            // Collect all timestamps
            SortedList<DateTime, object> allDateTime = new SortedList<DateTime, object>();

            foreach (BL.LoggerParameter loggerParameter in m_plotController.CurrentDataSeries.ParameterList)
            {
                foreach (BL.LoggerRecord record in loggerParameter.Records)
                {
                    // The union of every parameter's timestamps, deleted records included.
                    // SortedList keeps them ascending, which is the row order SearchDataOnGrid
                    // assumes for an unsorted grid.
                    if (!allDateTime.ContainsKey(record.DateTime))
                    {
                        allDateTime.Add(record.DateTime, null);
                    }
                }
            }
            
            return allDateTime;
        }

        /// <summary>
        /// Sets the parameters number format.
        /// </summary>
        /// <param name="paramentersOnGrid">The paraments on grid.</param>
        private void SetParametersNumberFormat(IDictionary<string, BL.LoggerParameter> paramentersOnGrid)
        {

            this.SuspendLayout();
          

            foreach (DataGridViewColumn column in dataGridViewTimeSeries.Columns)
            {
                // Columns generated from the table carry the table's column name as HeaderText.
                // That is how the switch below finds the parameter in paramentersOnGrid.
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                
                // This is a logger parameter
                if (column.ValueType != typeof(DateTime))
                {
                    // Set scientific format depending upon the paramter
                    switch (paramentersOnGrid[column.HeaderText].ParameterType)
                    {
                        case BL.ParameterType.Pressure:
                        case BL.ParameterType.CompensatedPressure:
                            column.DefaultCellStyle.Format = BL.Utility.GetNumberOfDigitsForPressure(paramentersOnGrid[column.HeaderText].RangeOnGUIUnit.ExportUnit, paramentersOnGrid[column.HeaderText].RangeOnGUIUnit.Value);
                            break;
                        case BL.ParameterType.Temperature:
                            column.DefaultCellStyle.Format = BL.Utility.NumberOfDigitsForTemperature;
                            break;
                        case BL.ParameterType.Conductivity:
                            column.DefaultCellStyle.Format = BL.Utility.GetNumberOfDigitsForConductivity(paramentersOnGrid[column.HeaderText].RangeOnGUIUnit.Value, paramentersOnGrid[column.HeaderText].RangeOnGUIUnit.ExportUnit);
                            break;
                        default:
                            column.DefaultCellStyle.Format = BL.Utility.NumberOfDigitsForUnknownParameter;
                            break;
                    }
                }
                else
                {

                    // This is a date time
                    column.HeaderText = this.dataGridViewTextBoxColumn1.HeaderText;
                    // Renamed so SearchDataOnGrid can address the time cell by
                    // COLUMNNAME4DATETIME.
                    column.Name = COLUMNNAME4DATETIME;
                    column.DefaultCellStyle.Format = BL.CultureManager.FullDateTimePatternWithF;
                }

            }
            this.ResumeLayout();
        }

        /// <summary>
        /// Parameter values
        /// </summary>
        /// <param name="allDateTime">SortedList of all date time in the time series</param>
        private async Task AddParameterValuesToEachTimeStamp(SortedList<DateTime, object> allDateTime, IProgress<int> progress, CancellationToken cancellationToken)
        {
            // number of rows in the data grid
            int total = allDateTime.Keys.Count;
            // counter is incremented after the modulo test, so reports go out at rows 0, 720, 1440
            // and so on. With 7200 rows they read 0, 10 and 20 percent. counter * 100 stays within
            // int up to about 21 million rows. Progress<int> was created on the UI thread, so each
            // report runs ReportProgress there.
            int counter = 0;

            // Set flag that we are loading data now
            m_loadingDataIntoDataGridView = true;
           

            // Rows are built on a pool thread into the new table from CreateDataGridViewFormat.
            // The grid is not bound to that table until after this await, so the UI thread never
            // reads it while it grows. The token is checked once per row, so cancellation stops
            // between rows.
            await Task.Run(() =>
            {
                // Go trough all the records in the the time series, than populate the parameter values in the datagrid
                foreach (DateTime dateTime in allDateTime.Keys)
                {    
                    // Throw exception if task is cancelled
                    cancellationToken.ThrowIfCancellationRequested();

                    // New row
                    DataRow dataRow = m_dataSourceForDataGridView.NewRow();
                    dataRow[COLUMNNAME4DATETIME] = dateTime;
                    // A timestamp whose records are all deleted still gets a row, because
                    // CreateDataGridViewFormat collects times from deleted records too; its
                    // parameter cells stay DBNull. Each cell is found by recomputing the
                    // parameter's display name, which must match the name the column was created
                    // with.
                    foreach (BL.LoggerParameter loggerParameter in m_plotController.CurrentDataSeries.ParameterList)
                    {
                        // Check if its contains a record
                        if ((loggerParameter.Records.Contains(dateTime)) && (loggerParameter.Records[dateTime].Deleted == false))
                            dataRow[this.ParameterNameWithUnit(loggerParameter, true)] = loggerParameter.Records[dateTime].CurrentValue;
                    }

                    // Add row to data source
                    m_dataSourceForDataGridView.Rows.Add(dataRow);
                
                    // Report progress every 720 rows
                    if (counter++ % 720 == 0)
                        progress.Report(((counter * 100) / total));
                }
            }, cancellationToken);

            m_loadingDataIntoDataGridView = false;
        }


        /// <summary>
        /// A thread safe way to change progress bar from another thread
        /// </summary>
        /// <param name="value">The value you want to set</param>
        private void ReportProgress(int value)
        {
            this.toolStripProgressBarLoading.Value = value;

        }

       
        /// <summary>
        /// Mark row when search button or plot is clicked.
        /// </summary>
        /// <param name="dateTimeLookUpValue">The Specified Time for the search.</param>
        private void SearchDataOnGrid(DateTime dateTimeLookUpValue)
        {
            if (dataGridViewTimeSeries.Rows.Count == 0)
                return;

            int indexWhereTimeMatch = 0;            
            bool isSortedColumnOnDateTimeColumn = false;

            // Binary search is used only while rows are in time order. That holds when the grid is
            // unsorted, which keeps the ascending order the table was filled in, or when it is
            // sorted on the date column. Any other sort falls back to the linear scan below.
            if (dataGridViewTimeSeries.SortedColumn == null)
                isSortedColumnOnDateTimeColumn = true;
            else if (dataGridViewTimeSeries.SortedColumn.Name == COLUMNNAME4DATETIME)
                isSortedColumnOnDateTimeColumn = true;

            if (isSortedColumnOnDateTimeColumn == true)
            {
                bool isAscendingDate = false;

                DateTime dataGridDateTimeSelectedRow;
                DataGridViewRow dataGridRowOfInterest;

                int numRows = dataGridViewTimeSeries.Rows.Count;

                int indexToStartSearching = 0;
                int indexToEndSearching = numRows - 1;
                
                // The direction comes from the first and last rows, so a grid sorted descending on
                // the date column is searched with the comparisons reversed. When the first and
                // last times are equal, the grid is treated as descending.
                isAscendingDate = (DateTime)dataGridViewTimeSeries.Rows[numRows - 1].Cells[COLUMNNAME4DATETIME].Value > (DateTime)dataGridViewTimeSeries.Rows[0].Cells[COLUMNNAME4DATETIME].Value;
                   
               
                while ((indexToEndSearching - indexToStartSearching) > 1)
                {
                    // This is the midpoint of the current bracket, rounded down: start 0 and end 9
                    // give 4. The loop stops at two neighbouring rows, which lie on either side of
                    // the lookup time or at one end of the grid.
                    int middleIndex = int.Parse(Math.Floor(((indexToEndSearching + indexToStartSearching) / 2M)).ToString());
                    dataGridDateTimeSelectedRow = (DateTime)dataGridViewTimeSeries.Rows[middleIndex].Cells[COLUMNNAME4DATETIME].Value;
                    if ((dateTimeLookUpValue > dataGridDateTimeSelectedRow && isAscendingDate) || (dateTimeLookUpValue < dataGridDateTimeSelectedRow && !isAscendingDate))
                        indexToStartSearching = middleIndex;
                    else
                        indexToEndSearching = middleIndex;
                }

                TimeSpan timeSpanStart = dateTimeLookUpValue - (DateTime)dataGridViewTimeSeries.Rows[indexToStartSearching].Cells[COLUMNNAME4DATETIME].Value;
                TimeSpan timeSpanEnd = (DateTime)dataGridViewTimeSeries.Rows[indexToEndSearching].Cells[COLUMNNAME4DATETIME].Value - dateTimeLookUpValue;

                // Picks the nearer of the two bracketing rows, and the earlier one on a tie. Rows
                // at 10:00 and 10:10 with a lookup of 10:04 are 4 and 6 minutes away, so the 10:00
                // row wins.
                if (timeSpanStart.TotalMilliseconds > timeSpanEnd.TotalMilliseconds)
                    indexWhereTimeMatch = indexToEndSearching;
                else
                    indexWhereTimeMatch = indexToStartSearching;
            }
            else
            {
                // The seed is the current tick count. The first row whose distance is below it
                // takes over; if none is, row 0 stays selected.
                long smallestDiffWithMatchDateTime = DateTime.Now.Ticks;
                // Check one by one if not sorted in ascending order
                for (int i = 0; i < dataGridViewTimeSeries.Rows.Count; i++)
                {
                    DateTime dataGridDateTimeSelectedRow = (DateTime)dataGridViewTimeSeries.Rows[i].Cells[COLUMNNAME4DATETIME].Value;
                    if (smallestDiffWithMatchDateTime > Math.Abs(dataGridDateTimeSelectedRow.Ticks - dateTimeLookUpValue.Ticks))
                    {
                        indexWhereTimeMatch = i;
                        smallestDiffWithMatchDateTime = (Math.Abs(dataGridDateTimeSelectedRow.Ticks - dateTimeLookUpValue.Ticks));
                    }
                }
            }

            dataGridViewTimeSeries.CurrentCell = dataGridViewTimeSeries.Rows[indexWhereTimeMatch].Cells[COLUMNNAME4DATETIME];
            dataGridViewTimeSeries.Rows[indexWhereTimeMatch].Selected = true;
        }

        /// <summary>
        /// Sends the data to excel.
        /// </summary>
        /// <returns></returns>
        private void SendDataToExcel() {
            Cursor.Current = Cursors.WaitCursor;
            toolStripProgressBarLoading.Value = 0;
            toolStripStatusLabelDescription.Text = BL.AppStrings.toolstripDataViewExportingData;
            toolStripProgressBarLoading.Visible = true;
            toolStripStatusLabelDescription.Visible = true;

            try {
                //Define the Excel Application
                Excel.Application oExcelApplication = new Excel.Application();

                if (oExcelApplication == null)
                    throw new Exception(BL.AppStrings.msgDataViewExcelCouldNotStart);

                Excel.Worksheet oXLWsh = (Excel.Worksheet)oExcelApplication.Application.Workbooks.Add(true).ActiveSheet;
                // Excel rejects sheet names longer than 31 characters or containing characters
                // such as / or ?, which ends the export at the catch below.
                oXLWsh.Name = m_plotController.CurrentDataSeries.LocationInformation.Name.ToLower();

                // Number formats cover column A for time and B to E for values; further value
                // columns keep Excel's default format.
                Excel.Range rLocation = oXLWsh.get_Range("A:A", Type.Missing);
                Excel.Range rData = oXLWsh.get_Range("B:E", Type.Missing);

                if (oXLWsh == null)
                    throw new Exception(BL.AppStrings.msgDataViewCouldNotCreateWorksheet);

                //Export the column headers

                int i = 0;
                var numCols = dataGridViewTimeSeries.Columns.Count;
                // The bar moves about every 2 percent: with 1000 rows, every 20th row. Below 50
                // rows this is 0 and the bar does not move, which also avoids a division by zero.
                var numRowsPerc = m_dataSourceForDataGridView.Rows.Count / 50;

                // Excel cells are 1-based. i counts only visible columns, so hidden grid columns
                // leave no gap.
                for (int c = 1; c < numCols + 1; c++) {
                    if (dataGridViewTimeSeries.Columns[c - 1].Visible) {
                        i = i + 1;
                        oXLWsh.Cells[1, i] = dataGridViewTimeSeries.Columns[c - 1].HeaderText;
                    }
                }
                var numRows = m_dataSourceForDataGridView.Rows.Count;

                for (int r = 0; r < numRows; r++) {
                    if (numRowsPerc > 0 && r / numRowsPerc == (double)r / (double)numRowsPerc)
                        toolStripProgressBarLoading.Value = (r * 100) / numRows;
                    i = 0;
                    // Table column c is matched to grid column c by position. This relies on the
                    // grid showing the table's columns in the same order.
                    for (int c = 0; c < m_dataSourceForDataGridView.Columns.Count; c++) {
                        //Filter out columns not displayed
                        if (dataGridViewTimeSeries.Columns[c].Visible) {
                            oXLWsh.Cells[r + 2, i + 1] = m_dataSourceForDataGridView.Rows[r].ItemArray[c];
                            i = i + 1;
                        }
                    }
                }
                // Format columns
                if (rData != null && rLocation != null) {
                    // Uses the current culture's short date and long time patterns, matching the
                    // chart tooltips.
                    rLocation.NumberFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern + " " +
                                            System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern;
                    rData.NumberFormat = "0.000";
                    rData.Columns.AutoFit();
                    rLocation.Columns.AutoFit();
                }

                // Excel is shown only after every cell has been written.
                oExcelApplication.Visible = true;
            }
            catch (Exception) {

            }
            finally {
                Cursor.Current = Cursors.Default;
                toolStripProgressBarLoading.Visible = false;
                toolStripStatusLabelDescription.Visible = false;
            }
            
        }

        private void BeginShowingStatusAndProgressBar(string message)
        {
            this.toolStripProgressBarLoading.Value = 0;
            this.toolStripProgressBarLoading.Visible = true;
            this.toolStripStatusLabelDescription.Visible = true;
            this.toolStripStatusLabelDescription.Text = message;
            this.toolStripStatusLabelNumRecords.Text = "";
            // DoEvents lets the status bar repaint before the long work that follows runs on the
            // UI thread.
            Application.DoEvents();
            Cursor.Current = Cursors.WaitCursor;
        }

        private void EndShowingStatusAndProgressBar()
        {
            try
            {
                toolStripProgressBarLoading.Value = 0;
                toolStripProgressBarLoading.Visible = false;
                toolStripStatusLabelDescription.Visible = false;
                toolStripStatusLabelDescription.Text = "";
                Application.DoEvents();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Flags the zoom mechanism
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void MsChartTimeSeries_MouseClick(object sender, MouseEventArgs e) {

            // Flag we need y zoom, when zoom is set as a result of this call
            this.m_runZoomYAxisZoomOnce = true;
        }
   
        /// <summary>
        /// Builds the parameter name with unit.
        /// </summary>
        /// <param name="loggerParameter">The logger parameter.</param>
        /// <param name="includeUnit">if set to <c>true</c> [include unit].</param>
        /// <returns></returns>
        private string ParameterNameWithUnit(BL.LoggerParameter loggerParameter, bool includeUnit) {

            string name = "";

            // Check if this is a compensated pressure, if so, choose the appropiate name
            if (loggerParameter.ParameterType != BL.ParameterType.CompensatedPressure) {
                name = loggerParameter.ParameterGUIName;
                if (includeUnit)
                    name = name + " (" + loggerParameter.ReferenceOnGUIUnit.GuiUnit + ")";
            }
            else {
                // Gets the name of the compensated pressure depending upon what was selected
                switch ((BL.BarometricCompensationMethod)m_plotController.CurrentDataSeries.Settings.BarometricCompensationMethod) {
                    
                    case BL.BarometricCompensationMethod.WaterColumn:
                        {
                            name = includeUnit == false ? BL.AppStrings.appParameterWaterColumnName : BL.AppStrings.appParameterWaterColumnName + " (" + loggerParameter.ReferenceOnGUIUnit.GuiUnit + ")";
                        }
                        break;
                    // The vertical datum is read from the project on every call. A datum changed
                    // between creating the grid columns and filling them would yield a different
                    // name, and the cell lookup in AddParameterValuesToEachTimeStamp would then
                    // miss its column.
                    case BL.BarometricCompensationMethod.WaterLevel:
                    case BL.BarometricCompensationMethod.WaterLevelCorrected:
                        {
                            // Ensure to add correct reference datum, might have changed in the meantime
                            name = includeUnit == false ? BL.AppStrings.appParameterWaterLevelName + " (" + BL.ProjectController.Instance.TempProject.VerticalReferenceDatum.ShortDatumName + ")" :
                                                                    BL.AppStrings.appParameterWaterLevelName + " (" + loggerParameter.ReferenceOnGUIUnit.GuiUnit + " " + BL.ProjectController.Instance.TempProject.VerticalReferenceDatum.ShortDatumName + ")";
                        }
                        break;
                    case BL.BarometricCompensationMethod.DepthToWater:
                    case BL.BarometricCompensationMethod.DepthToWaterCorrected:
                        {
                            // appParameterDepthToWaterName is a format string. Its placeholder
                            // takes the unit plus a space, or nothing.
                            name = includeUnit == false ? string.Format(BL.AppStrings.appParameterDepthToWaterName, string.Empty) :
                                                         string.Format(BL.AppStrings.appParameterDepthToWaterName, loggerParameter.ReferenceOnGUIUnit.GuiUnit + " ");
                        }
                        break;
                    default:
                        {
                            name = includeUnit == false ? BL.AppStrings.appParameterWaterHeadName : BL.AppStrings.appParameterWaterHeadName + " (" + loggerParameter.ReferenceOnGUIUnit.GuiUnit + ")";
                        }
                        break;
                }
            }
            return name;
        }

        /// <summary>
        /// Populates the data into chart.
        /// </summary>
        public void PopulateDataIntoChart() {
            Cursor.Current = Cursors.WaitCursor;
            
            // Cancels only while rows are being built; once loading has finished, the source is
            // left alone.
            if (m_loadingDataIntoDataGridView)
            {
                // Cancel loading data into data grid view
                m_cancellationTokenSource.Cancel();
            }

            try {
                PopulateMsChart();
            }
            finally {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Sets the area style.
        /// </summary>
        /// <param name="ca">The ca.</param>
        /// <param name="timeSpan">The time span in days</param>
        private static void SetAreaStyle(ChartArea ca, double timeSpan) {
            ca.CursorX.LineDashStyle = ChartDashStyle.Dash;
            ca.CursorY.LineDashStyle = ChartDashStyle.Dash;
            ca.CursorX.LineColor = Color.YellowGreen;
            ca.CursorY.LineColor = Color.YellowGreen;
            ca.AxisY.IsStartedFromZero = false;
            ca.AxisY2.IsStartedFromZero = false;
            // On the x axis, values are OLE Automation days, so a step of 0.0001 is 8.64 seconds.
            // On the y axes it is 0.0001 of the value unit.
            ca.CursorX.Interval = 0.0001;
            ca.CursorY.Interval = 0.0001;
            ca.AxisX.ScaleView.SmallScrollMinSize = 0.0001;
            ca.AxisY.ScaleView.SmallScrollMinSize = 0.0001;
            ca.AxisY2.ScaleView.SmallScrollMinSize = 0.0001;
            ca.AxisY2.ScaleView.Zoomable = true;

            ca.AxisY.ScrollBar.Enabled = false;
            ca.AxisY2.ScrollBar.Enabled = false;

            System.Windows.Forms.DataVisualization.Charting.LabelStyle lsx = new System.Windows.Forms.DataVisualization.Charting.LabelStyle();
            // X labels start disabled; ShowHideChartAreas turns them on for the one area that
            // shows the shared time axis.
            lsx.Enabled = false;
            lsx.Format = GetDateTimeFormatChart(timeSpan);

            ca.AxisX.LabelStyle = lsx;

            // Shows up to four decimals. SetYAxisChart replaces this with the parameter's own
            // format when the axis is not autoscaled.
            ca.AxisY.LabelStyle.Format = "{0.####}";
            ca.AxisY2.LabelStyle.Format = "{0.####}";
            ca.AxisY2.LabelStyle.Enabled = true;
            ca.BorderDashStyle = ChartDashStyle.Solid;

        }

        /// <summary>
        /// Adds the parameters series to chart.
        /// </summary>
        private void AddParameterSeriesToChart() {
            


            foreach (BL.LoggerParameter loggerParameter in m_plotController.CurrentDataSeries.ParameterList) {
                // Series
                System.Windows.Forms.DataVisualization.Charting.Series oSerie = SetChartSeries(loggerParameter);

                // Is this a manual measurement
                if (loggerParameter.ParameterType == BL.ParameterType.CompensatedPressure) {
                    System.Windows.Forms.DataVisualization.Charting.Series oManualMeasurementSerie = GetManualMeasurementsSeries(m_plotController.CurrentDataSeries);
                    if (oManualMeasurementSerie.Points.Count > 0) {
                        msChartTimeSeries.Series.Add(oManualMeasurementSerie);
                        // Drawn in the pressure area on the secondary axis, the same axis as
                        // compensated pressure, and added before that series.
                        msChartTimeSeries.Series[MANUALMEASUREMENT].ChartArea = CHARTAREA_PRESSURE;
                        msChartTimeSeries.Series[MANUALMEASUREMENT].YAxisType = AxisType.Secondary;
                        // #VALX{...} and #VALY{...} are chart keywords. They format the point's x
                        // as date and time and its y with the parameter's numeric format.
                        msChartTimeSeries.Series[MANUALMEASUREMENT].ToolTip = "#VALX{" + System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern + " " + System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern + "}\n#VALY{" + GetNumberOfDecimalDigits(loggerParameter) + "} " + loggerParameter.ReferenceOnGUIUnit.GuiUnit;
                    }
                }
                msChartTimeSeries.Series.Add(oSerie);
                msChartTimeSeries.Series[oSerie.Name].ToolTip = "#VALX{" + System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern + " " + System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern + "}\n#VALY{" + GetNumberOfDecimalDigits(loggerParameter) + "} " + loggerParameter.ReferenceOnGUIUnit.GuiUnit;
            }
        }

        /// <summary>
        /// Assigns the parameter series to chart areas.
        /// </summary>
        private void AssignParameterSeriesToChartAreas() {

            foreach (System.Windows.Forms.DataVisualization.Charting.Series oSerie in msChartTimeSeries.Series) {
                string sSerieName = oSerie.Name.ToString();

                // Assign Pressure
                if (sSerieName == BL.ParameterType.Pressure.ToString()) {
                    msChartTimeSeries.Series[sSerieName].ChartArea = CHARTAREA_PRESSURE;
                    msChartTimeSeries.ChartAreas[CHARTAREA_PRESSURE].Visible = true;
                }
                    // Assign Temperature
                else if (sSerieName == BL.ParameterType.Temperature.ToString()) {
                    msChartTimeSeries.Series[sSerieName].ChartArea = CHARTAREA_TEMP_AND_COND;
                    msChartTimeSeries.ChartAreas[CHARTAREA_TEMP_AND_COND].Visible = true;
                }

                    // Assign CompensatedPressure
                else if (sSerieName == BL.ParameterType.CompensatedPressure.ToString()) {
                    msChartTimeSeries.Series[sSerieName].ChartArea = CHARTAREA_PRESSURE;
                    msChartTimeSeries.Series[sSerieName].YAxisType = AxisType.Secondary;

                    msChartTimeSeries.ChartAreas[CHARTAREA_PRESSURE].Visible = true;
                }

                    // Assign Conductivity
                else if (sSerieName == BL.ParameterType.Conductivity.ToString()) {
                    msChartTimeSeries.Series[sSerieName].ChartArea = CHARTAREA_TEMP_AND_COND;
                    msChartTimeSeries.Series[sSerieName].YAxisType = AxisType.Secondary;
                    msChartTimeSeries.ChartAreas[CHARTAREA_TEMP_AND_COND].Visible = true;
                }
                else {
                    msChartTimeSeries.Series[sSerieName].ChartArea = CHARTAREA_PRESSURE;
                    msChartTimeSeries.ChartAreas[CHARTAREA_PRESSURE].Visible = true;
                }
            }
        }

        /// <summary>
        /// Clears the charts.
        /// </summary>
        private void ClearCharts() {
            msChartTimeSeries.Series.Clear();
            // Also removes the area, legend and placeholder series added by the designer.
            msChartTimeSeries.ChartAreas.Clear();
            msChartTimeSeries.Legends.Clear();
            msChartTimeSeries.Titles.Clear();
        }

        /// <summary>
        /// Populates the ms chart.
        /// </summary>
        private void PopulateMsChart() {
            ClearCharts();

            // Set Legend
            SetLegend();

            // Set chart title
            msChartTimeSeries.Titles.Add(GetChartTitle(m_plotController.CurrentDataSeries));

            // Add Chart Areas
            msChartTimeSeries.ChartAreas.Add(CHARTAREA_PRESSURE);
            msChartTimeSeries.ChartAreas.Add(CHARTAREA_TEMP_AND_COND);
            // Areas start hidden. AssignParameterSeriesToChartAreas shows the areas that receive a
            // series, and ShowHideChartAreas later narrows this to areas with enabled series.
            foreach (ChartArea ca in msChartTimeSeries.ChartAreas) {
                ca.Visible = false;
            }

            // Add Series Parameters
            AddParameterSeriesToChart();

            // Assign Parameters Series to chart areas
            AssignParameterSeriesToChartAreas();

            // Set Y Axis for Chart
            SetYAxisChart();

            // Set area style and zoom method
            foreach (ChartArea chartArea in msChartTimeSeries.ChartAreas) {
                // The span of the configured period in days, used to pick the x label format.
                SetAreaStyle(chartArea, m_plotController.CurrentDataSeries.Settings.EndTime.Subtract(m_plotController.CurrentDataSeries.Settings.StartTime).TotalDays);
                SetZoomMethod(chartArea, Properties.Settings.Default.chartZoomX, Properties.Settings.Default.chartZoomY);
                // X scrollbars and labels are switched off for both areas here. ShowHideChartAreas
                // switches them back on for the lower visible area, so this loop must run before
                // it.
                chartArea.AxisX.ScrollBar = new AxisScrollBar() { Enabled = false };
                chartArea.AxisX.LabelStyle = new LabelStyle() { Enabled = false };
            }

            ShowHideChartAreas();
            msChartTimeSeries.Invalidate();
            ResetZoom();

            SetOuterValues();
            if (Properties.Settings.Default.EnableSelectDataPointsInGraph)
                EnableSelectData();
            else
                EnableZoomData();
        }

        /// <summary>
        /// Sets the chart series.
        /// </summary>
        /// <param name="loggerParameter">The oLP.</param>
        /// <returns></returns>
        private System.Windows.Forms.DataVisualization.Charting.Series SetChartSeries(BL.LoggerParameter loggerParameter) {
            // Series
            Series oSerie;

            // Bar parameters become columns either way; only the line type changes, to Point.
            if (loggerParameter.Records.Count == 1) {
                // A series with one point cannot have a line widht
                oSerie = new System.Windows.Forms.DataVisualization.Charting.Series() {
                    ChartType = loggerParameter.ChartTypeID == BL.ChartType.Bar ? System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Column : System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point,
                    LegendText = ParameterNameWithUnit(loggerParameter, false),
                    Color = Color.FromArgb(loggerParameter.ChartSeriesColor),
                    XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime
                };
            }
            else {
                oSerie = new System.Windows.Forms.DataVisualization.Charting.Series() {
                    ChartType = loggerParameter.ChartTypeID == BL.ChartType.Bar ? System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Column : System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine,
                    LegendText = ParameterNameWithUnit(loggerParameter, false),
                    Color = Color.FromArgb(loggerParameter.ChartSeriesColor),
                    XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime
                };
            }
            
            // Set name
            string sSerieName = loggerParameter.ParameterType.ToString();
            // The series name is the parameter type. AssignParameterSeriesToChartAreas,
            // SetYAxisChart and the legend all rely on this. A chart can therefore hold at most
            // one parameter per type, because adding a second series with the same name fails.
            oSerie.Name = sSerieName;

            // Loop through primary data
            bool addDataPointsForEmptyValue = false; //Flag do dont calculate differences if all data point are missing
            for (int i = 0; i < loggerParameter.Records.Count; i++) {
                // Add value
                double value = Convert.ToDouble(loggerParameter.Records[i].CurrentValue);
                if (!loggerParameter.Records[i].Deleted) {
                    oSerie.Points.AddXY(loggerParameter.Records[i].DateTime.ToOADate(), value);
                }

                // Adds an empty point
                if (i > 0 && i < loggerParameter.Records.Count - 2 && m_plotController.CurrentDataSeries.Settings.SampleMode.Substring(0, 1) == "T") {
                    // A record whose interval to the previous record differs from its interval to
                    // the next one gets an IsEmpty point. So does a deleted record. The point is
                    // placed 100 ms after the next record's time, which marks a gap in the series
                    // there. With records at 0, 10, 20, 35 and 50 minutes, the record at 20 sees
                    // 10 then 15 minutes and gets the only marker.
                    double delaFirstNextDateTimes = loggerParameter.Records[i].DateTime.Subtract(loggerParameter.Records[i - 1].DateTime).TotalMilliseconds;
                    double deltaLastFirstDateTimes = (loggerParameter.Records[i + 1].DateTime).Subtract(loggerParameter.Records[i].DateTime).TotalMilliseconds;

                    //if difference between current and next records is different from current and last, then insert empty point between record
                    if ((delaFirstNextDateTimes != deltaLastFirstDateTimes) || loggerParameter.Records[i].Deleted == true) {
                        // Because of this toggle, a run of consecutive qualifying records gets a
                        // marker at every second one. A single change of interval leaves one
                        // qualifying record, and so one marker.
                        if (addDataPointsForEmptyValue == false) { // Not endless loop 
                            DataPoint oPoint = new DataPoint((loggerParameter.Records[i + 1].DateTime).AddMilliseconds(100).ToOADate(), 0) { IsEmpty = true };
                            oSerie.Points.Add(oPoint);
                            addDataPointsForEmptyValue = true; //new plotted data was added, do not directly add another
                        }
                        else
                            addDataPointsForEmptyValue = false;    //Reset toggle - so a new line can be inserted with additional
                    }
                }
            }
            return oSerie;
        }


        /// <summary>
        /// Sets the Y Axis chart.
        /// </summary>
        private void SetYAxisChart() {
            foreach (BL.LoggerParameter openDiverLoggerParameter in m_plotController.CurrentDataSeries.ParameterList) {
                // Find Serie for Parameter
                string sSerieName = openDiverLoggerParameter.ParameterType.ToString();
                // Looks the series up by type name. This must run after
                // AssignParameterSeriesToChartAreas has set its ChartArea.
                ChartArea oChart = msChartTimeSeries.ChartAreas[msChartTimeSeries.Series[sSerieName].ChartArea];

                // Conductivity and compensated pressure use the secondary axis
                if (sSerieName == BL.ParameterType.Conductivity.ToString() || sSerieName == BL.ParameterType.CompensatedPressure.ToString()) {
                    // Y axis inverted
                    oChart.AxisY2.IsReversed = openDiverLoggerParameter.AxisInverted;

                    // If two parameters share an axis, the last one in ParameterList sets its
                    // inversion, scale and title.
                    if (openDiverLoggerParameter.AxisAutoscale) {
                        // NaN lets the chart scale the axis to the data.
                        oChart.AxisY2.Maximum = double.NaN;
                        oChart.AxisY2.Minimum = double.NaN;
                    }
                    else {
                        // Fixed scaling needs both ChartMinValue and ChartMaxValue set; reading
                        // Value on an empty nullable throws.
                        oChart.AxisY2.Maximum = openDiverLoggerParameter.ChartMaxValue.Value;
                        oChart.AxisY2.Minimum = openDiverLoggerParameter.ChartMinValue.Value;

                        oChart.AxisY2.LabelStyle.Format = GetNumberOfDecimalDigits(openDiverLoggerParameter);
                    }

                    oChart.AxisY2.MajorGrid.Enabled = false;
                    oChart.AxisY2.IsStartedFromZero = false;
                    oChart.AxisY2.Title = ParameterNameWithUnit(openDiverLoggerParameter, true);
                    oChart.AxisY2.TitleForeColor = Color.FromArgb(openDiverLoggerParameter.ChartSeriesColor);
                    oChart.AxisY2.LabelStyle.Enabled = true;
                }
                else // Assign the rest
                {
                    // Y axis inverted
                    oChart.AxisY.IsReversed = openDiverLoggerParameter.AxisInverted;

                    if (openDiverLoggerParameter.AxisAutoscale) {
                        oChart.AxisY.Maximum = double.NaN;
                        oChart.AxisY.Minimum = double.NaN;
                    }
                    else {
                        oChart.AxisY.Maximum = openDiverLoggerParameter.ChartMaxValue.Value;
                        oChart.AxisY.Minimum = openDiverLoggerParameter.ChartMinValue.Value;
                        oChart.AxisY.LabelStyle.Format = GetNumberOfDecimalDigits(openDiverLoggerParameter);
                    }

                    oChart.AxisY.MajorGrid.Enabled = false;
                    oChart.AxisY.IsStartedFromZero = false;
                    oChart.AxisY.Title = ParameterNameWithUnit(openDiverLoggerParameter, true);
                    oChart.AxisY.TitleForeColor = Color.FromArgb(openDiverLoggerParameter.ChartSeriesColor);
                }
            }
        }

        /// <summary>
        /// Shows the hide chart areas.
        /// </summary>
        private void ShowHideChartAreas() {
            // Check charareas
            bool blPresure = false;
            bool blTemp = false;

            foreach (Series serie in msChartTimeSeries.Series) {
                // XOR with a false flag yields serie.Enabled, so each flag ends true when at least
                // one enabled series is assigned to its area.
                if (serie.ChartArea == CHARTAREA_PRESSURE && !blPresure) {
                    blPresure = serie.Enabled ^ blPresure;
                }
                if (serie.ChartArea == CHARTAREA_TEMP_AND_COND && !blTemp) {
                    blTemp = serie.Enabled ^ blTemp;
                }
            }

            msChartTimeSeries.ChartAreas[CHARTAREA_PRESSURE].Visible = blPresure;
            msChartTimeSeries.ChartAreas[CHARTAREA_TEMP_AND_COND].Visible = blTemp;

            // if area is visible add axis style
            double timeSpan = (msChartTimeSeries.ChartAreas[CHARTAREA_TEMP_AND_COND].AxisX.ScaleView.ViewMaximum - msChartTimeSeries.ChartAreas[CHARTAREA_TEMP_AND_COND].AxisX.ScaleView.ViewMinimum);
            // The width of the current x view in days, taken from the temperature area, picks the
            // label format.
            System.Windows.Forms.DataVisualization.Charting.LabelStyle x = new System.Windows.Forms.DataVisualization.Charting.LabelStyle() { Enabled = true, Format = GetDateTimeFormatChart(timeSpan) };
            System.Windows.Forms.DataVisualization.Charting.LabelStyle y = new System.Windows.Forms.DataVisualization.Charting.LabelStyle() { Enabled = false, Format = GetDateTimeFormatChart(timeSpan) };
            {
                // With both areas visible, the pressure area is aligned to the lower area so their
                // time axes line up. Only the lower area shows time labels and the scrollbar.
                if (msChartTimeSeries.ChartAreas[CHARTAREA_TEMP_AND_COND].Visible) {
                    // YAxis in the primary chart should not be visible
                    msChartTimeSeries.ChartAreas[CHARTAREA_PRESSURE].AlignWithChartArea = msChartTimeSeries.ChartAreas[CHARTAREA_TEMP_AND_COND].Name;

                    msChartTimeSeries.ChartAreas[CHARTAREA_TEMP_AND_COND].AxisX.LabelStyle = x;
                    msChartTimeSeries.ChartAreas[CHARTAREA_TEMP_AND_COND].AxisX.ScrollBar.Enabled = true;

                    // Set x axis labelstyle after that
                    msChartTimeSeries.ChartAreas[CHARTAREA_PRESSURE].AxisX.ScrollBar.Enabled = false;
                    msChartTimeSeries.ChartAreas[CHARTAREA_PRESSURE].AxisX.LabelStyle = y;
                }
                else {
                    msChartTimeSeries.ChartAreas[CHARTAREA_PRESSURE].AxisX.LabelStyle = x;
                    msChartTimeSeries.ChartAreas[CHARTAREA_PRESSURE].AxisX.ScrollBar.Enabled = true;
                }
            }

            // Every series switches on the axis it uses. Axes are never switched off here, so a
            // hidden series keeps its axis shown.
            foreach (Series serie in msChartTimeSeries.Series) {
                if (serie.YAxisType == AxisType.Primary) {
                    msChartTimeSeries.ChartAreas[serie.ChartArea].AxisY.Enabled = AxisEnabled.True;
                }
                else {
                    msChartTimeSeries.ChartAreas[serie.ChartArea].AxisY2.Enabled = AxisEnabled.True;
                }
            }
        }
        /// <summary>
        /// Convert values to gui unit
        /// </summary>
        /// <param name="dataTableManualMeasurement">the datatable.</param>
        private void ConvertValue(DataTable dataTableManualMeasurement) {
            // A null table is left alone.
            if (dataTableManualMeasurement != null) {
                int numrows = dataTableManualMeasurement.Rows.Count;
                BL.ApplicationUnitController oAUC = BL.ApplicationUnitController.GetInstance();

                // Type of unit in the database is in pressure
                for (int i = 0; i < numrows; i++) {

                    //get measurement_value and convert to the application length unit
                    int iUomID = int.Parse(dataTableManualMeasurement.Rows[i]["length_unit_id"].ToString());
                    // Each row carries its own length unit. Values are converted in place, so
                    // afterwards the caller's table holds application units.
                    BL.ApplicationUnit oAULength = oAUC.LengthUnits.GetApplicationUnit(iUomID);
                    BL.ValueUnit oVULength = BL.UnitConvertWrapper.ConvertValueUnitToApplicationUnit(double.Parse(dataTableManualMeasurement.Rows[i]["measurement_value"].ToString()), oAULength.ExportName, BL.ParameterType.Depth);
                    dataTableManualMeasurement.Rows[i]["measurement_value"] = oVULength.Value;
                }
            }
        }

        /// <summary>
        /// Gets the data series.
        /// </summary>
        /// <param name="dataSeries">The data series.</param>
        /// <returns></returns>
        private System.Windows.Forms.DataVisualization.Charting.Series GetManualMeasurementsSeries(BL.DataSeries dataSeries) {
            // The name MANUALMEASUREMENT is how AddParameterSeriesToChart addresses this series
            // after adding it.
            Series oSeries = new Series() {
                ChartType = SeriesChartType.Point,
                LegendText = BL.AppStrings.appManualMeasurementOption,
                Color = Color.OrangeRed,
                XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime,
                Name = MANUALMEASUREMENT
            };

           

            BL.BarometricCompensationMethod barometricCompensationMethod = (BL.BarometricCompensationMethod)m_plotController.CurrentDataSeries.Settings.BarometricCompensationMethod;
            // Manual measurements are overlaid only for these four compensation methods. For any
            // other method the series stays empty and is not added.
            if (barometricCompensationMethod == BL.BarometricCompensationMethod.ManualMeasurementPressure ||
                barometricCompensationMethod == BL.BarometricCompensationMethod.ManualMeasurementPressureShift ||
                barometricCompensationMethod == BL.BarometricCompensationMethod.MarkTheDifferenceLevel ||
                barometricCompensationMethod == BL.BarometricCompensationMethod.MarkTheDifferenceLevelShift) {

                using (var bl = BL.ManualMeasurementController.GetInstance()) {
                    DataTable dtManualMeasurement = bl.GetManualMeasurement((int)dataSeries.LocationInformation.ID);
                    ConvertValue(dtManualMeasurement);

                    foreach (DataRow drManualMeasurement in dtManualMeasurement.Rows) {
                        DateTime dateMeasurement = (DateTime)drManualMeasurement[COLUMNNAME4DATETIME];
                        double measurementPressure = Convert.ToDouble(drManualMeasurement["measurement_value"]);

                        // Manual measurement of water level depend upon level right, also a hole depth is the datum measred for this oDataSeries
                        if ((barometricCompensationMethod == BL.BarometricCompensationMethod.MarkTheDifferenceLevel) ||
                            (barometricCompensationMethod == BL.BarometricCompensationMethod.MarkTheDifferenceLevelShift)) {
                            // Mark-the-difference methods store a depth below top of casing, and
                            // subtracting it from top of casing gives a level. Top of casing 12.50
                            // with a reading of 3.20 gives 9.30.
                            measurementPressure = BL.UnitConvertWrapper.ConvertValueUnitToApplicationUnit(dataSeries.LocationInformation.TopOfCasing, BL.ParameterType.Depth).Value - measurementPressure;
                        }

                        // Get the time of the manual measurement, enter a x,y value in the series 
                        // Remember the manual measurements are stored in gui unit
                        oSeries.Points.AddXY(dateMeasurement.ToOADate(), measurementPressure);
                    }
                }
            }
            return oSeries;
        }

        /// <summary>
        /// Sets the legend.
        /// </summary>
        private void SetLegend() {
            if (m_plotController.CurrentDataSeries.Settings.ShowLegend) {
                var legend = new Legend() { Docking = Docking.Bottom, BorderColor = Color.Transparent };
                msChartTimeSeries.Legends.Add(legend);
            }
        }

        /// <summary>
        /// Shows the hide series.
        /// </summary>
        /// <param name="legendItem">The legend item.</param>
        private void ShowHideSeries(LegendItem legendItem) {
            string sSerieName = legendItem.SeriesName.ToString();
            // Toggles the series. Its legend entry stays and is drawn faded by
            // MsChartTimeSeries_CustomizeLegend, and an area left with no enabled series is
            // hidden.
            msChartTimeSeries.Series[sSerieName].Enabled = !msChartTimeSeries.Series[sSerieName].Enabled;
            ShowHideChartAreas();
        }

        /// <summary>
        /// Prints the graph.
        /// </summary>
        private void PrintGraph() {
            // Binding the dialog to the chart's document makes the chosen printer apply to the
            // print that follows.
            printDialogPlot.Document = msChartTimeSeries.Printing.PrintDocument;

            if (printDialogPlot.ShowDialog() == DialogResult.OK) {
                msChartTimeSeries.Printing.PrintDocument.Print();
            }
        }

        /// <summary>
        /// Saves the chart as image.
        /// </summary>
        private void SaveChartAsImage() {
            ChartImageFormat[] imageFormat = { ChartImageFormat.Bmp, ChartImageFormat.Emf, ChartImageFormat.Jpeg, ChartImageFormat.Png };
            string sFilter = "";
            foreach (ChartImageFormat enumValue in imageFormat) {
                sFilter = sFilter + enumValue.ToString().ToUpper() + "|*." + enumValue.ToString().ToLower() + "|";
            }
            // The filter lists the formats in the order of imageFormat, with the trailing bar
            // removed: BMP|*.bmp|EMF|*.emf|JPEG|*.jpeg|PNG|*.png.
            using (var saveFileDialog = new SaveFileDialog { Filter = sFilter.Substring(0, sFilter.Length - 1), FilterIndex = sFilter.Length - 1 }) {
                if (saveFileDialog.ShowDialog() == DialogResult.OK) {
                    // FilterIndex is 1-based and follows the order of imageFormat.
                    msChartTimeSeries.SaveImage(saveFileDialog.FileName, imageFormat[saveFileDialog.FilterIndex - 1]);
                }
            }
        }
        
        /// <summary>
        /// Resets the zoom.
        /// </summary>
        private void ResetZoom() {
            // Timeserie of pressure measurement, if all the points are actually the same
            // this is returns a flat line of error message so we set it back to  NaN
            foreach (var ca in msChartTimeSeries.ChartAreas) {
                // Y Axis 
                if (ca.AxisY.Minimum == ca.AxisY.Maximum) {
                    // Equal bounds give a zero-height axis, so they are returned to automatic
                    // scaling. NaN never equals NaN, so axes that are already automatic skip this.
                    ca.AxisY.Minimum = double.NaN;
                    ca.AxisY.Maximum = double.NaN;
                }
                if (ca.AxisY2.Minimum == ca.AxisY2.Maximum) {
                    ca.AxisY2.Minimum = double.NaN;
                    ca.AxisY2.Maximum = double.NaN;
                
                }
            }
            foreach (var ca in msChartTimeSeries.ChartAreas) {
                // Steps back through up to 32767 saved views, which returns each axis to its full
                // range.
                ca.AxisX.ScaleView.ZoomReset(32767);
                ca.AxisY.ScaleView.ZoomReset(32767);
                ca.AxisY2.ScaleView.ZoomReset(32767);
            }

            SetOuterValues();
            buttonResetZoom.Visible = false;
            zoomResetToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// Zoom relative to each chart Scale
        /// </summary>
        private void SetOuterValues() {
            // Both areas get the wider time range: pressure 10 to 20 and temperature 12 to 25
            // become 10 to 25 in both. An automatic (NaN) bound makes the comparison false, so the
            // pressure area takes the temperature area's value.
            if (msChartTimeSeries.ChartAreas[CHARTAREA_TEMP_AND_COND].AxisX.Minimum > msChartTimeSeries.ChartAreas[CHARTAREA_PRESSURE].AxisX.Minimum) {
                msChartTimeSeries.ChartAreas[CHARTAREA_TEMP_AND_COND].AxisX.Minimum = msChartTimeSeries.ChartAreas[CHARTAREA_PRESSURE].AxisX.Minimum;
            }
            else {
                msChartTimeSeries.ChartAreas[CHARTAREA_PRESSURE].AxisX.Minimum = msChartTimeSeries.ChartAreas[CHARTAREA_TEMP_AND_COND].AxisX.Minimum;
            }

            if (msChartTimeSeries.ChartAreas[CHARTAREA_TEMP_AND_COND].AxisX.Maximum < msChartTimeSeries.ChartAreas[CHARTAREA_PRESSURE].AxisX.Maximum) {
                msChartTimeSeries.ChartAreas[CHARTAREA_TEMP_AND_COND].AxisX.Maximum = msChartTimeSeries.ChartAreas[CHARTAREA_PRESSURE].AxisX.Maximum;
            }
            else {
                msChartTimeSeries.ChartAreas[CHARTAREA_PRESSURE].AxisX.Maximum = msChartTimeSeries.ChartAreas[CHARTAREA_TEMP_AND_COND].AxisX.Maximum;
            }
        }

        /// <summary>
        /// Sets the zoom method.
        /// </summary>
        /// <param name="ca">The area.</param>
        /// <param name="zoomX">if set to <c>true</c> [zoom X].</param>
        /// <param name="zoomY">if set to <c>true</c> [zoom Y].</param>
        private void SetZoomMethod(ChartArea ca, bool zoomX, bool zoomY) {
            // Because the axes are zoomable, enabling user selection on an axis is what lets a
            // drag zoom it.
            ca.CursorX.IsUserEnabled = zoomX;
            ca.CursorX.IsUserSelectionEnabled = zoomX;

            ca.CursorY.IsUserEnabled = zoomY;
            ca.CursorY.IsUserSelectionEnabled = zoomY;

            zoomXYToolStripMenuItem.Checked = zoomX & zoomY;
            zoomXToolStripMenuItem.Checked = zoomX & !zoomY;
            zoomYToolStripMenuItem.Checked = !zoomX & zoomY;

            // Saved on every call. Callers loop over both areas, so the same choice is written
            // twice.
            Properties.Settings.Default.chartZoomX = zoomX;
            Properties.Settings.Default.chartZoomY = zoomY;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Handles the Click event of the buttonCopyPlotToClipBoard control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ButtonCopyPlotToClipBoard_Click(object sender, EventArgs e) {
            CopyGraphToClipboard();
        }

        /// <summary>
        /// Handles the Click event of the buttonEnableZoom control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ButtonEnableZoom_Click(object sender, EventArgs e) {
            // Enable zoom function and visibility da buttons
            EnableZoomData();


            Properties.Settings.Default.EnableSelectDataPointsInGraph = false;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Handles the Click event of the buttonPlotSettings control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ButtonPlotSettings_Click(object sender, EventArgs e) {
            using (var plotSettingsForm = new FormPlotSettings()) {
                if (plotSettingsForm.ShowDialog() != DialogResult.OK) {
                    return;
                }
            }

            // Update PlotController.CurrentDataSeries if Not Null
            if (m_plotController.CurrentDataSeries != null && m_plotController.CurrentDataSeries.DataSeriesID != -1) {
                // A series with id -1 is not reloaded; only the chart is redrawn with the new
                // settings. The grid is left as it is.
                LoadDataSeries(m_plotController.CurrentDataSeries.DataSeriesID);
            }

            PopulateMsChart();
        }

        /// <summary>
        /// Handles the Click event of the buttonPrintPlot control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ButtonPrintPlot_Click(object sender, EventArgs e) {
            PrintGraph();
        }

        /// <summary>
        /// Handles the Click event of the buttonResetZoom control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ButtonResetZoom_Click(object sender, EventArgs e) {
            ResetZoom();
        }

        /// <summary>
        /// Handles the Click event of the buttonSavePlotPictureAsMetaFile control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ButtonSavePlotPictureAsMetaFile_Click(object sender, EventArgs e) {
            SaveChartAsImage();
        }

        /// <summary>
        /// Handles the Click event of the buttonSearch control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ButtonSearch_Click(object sender, EventArgs e) {
            // The date comes from one picker and the time of day from the other; milliseconds are
            // dropped.
            SearchDataOnGrid(new DateTime(dateTimePickerDate.Value.Year, dateTimePickerDate.Value.Month,
            dateTimePickerDate.Value.Day, dateTimePickerTime.Value.Hour, dateTimePickerTime.Value.Minute,
            dateTimePickerTime.Value.Second));
        }

        /// <summary>
        /// Handles the Click event of the buttonSelectData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ButtonSelectData_Click(object sender, EventArgs e) {
            // Enable zoom function and visibility da buttons
            EnableSelectData();
            Properties.Settings.Default.EnableSelectDataPointsInGraph = true;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Handles the Click event of the buttonZoomOut control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ButtonZoomOut_Click(object sender, EventArgs e) {
            // Steps back one saved view on the first area's x axis only. Areas are added pressure
            // first, so index 0 is the pressure area.
            msChartTimeSeries.ChartAreas[0].AxisX.ScaleView.ZoomReset();
        }

        /// <summary>
        /// Handles the Click event of the buttonZoomUndo control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ButtonZoomUndo_Click(object sender, EventArgs e) {
            // Same area and axis as ButtonZoomOut_Click, but goes back through all saved views.
            msChartTimeSeries.ChartAreas[0].AxisX.ScaleView.ZoomReset(32767);
        }

        /// <summary>
        /// Handles the Opening event of the contextMenuStripDataGridView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        private void ContextMenuStripDataGridView_Opening(object sender, CancelEventArgs e) {
            //Check first if this is a data Series
            bool enableDeleteRecordOption = m_plotController.CurrentDataSeries.DataSeriesID != -1 && BL.ApplicationController.License?.EnableDeleteTimeSeriesRecordsOption == true;
            // Delete and undelete are offered only for a series whose id is not -1, and only when
            // the license enables them. A missing license counts as disabled.
            deleteRecordToolStripMenuItem.Visible = enableDeleteRecordOption;
            undeleteRecordsToolStripMenuItem.Visible = enableDeleteRecordOption;
        }

        /// <summary>
        /// Handles the MouseDown event of the dataGridViewTimeSeries control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void DataGridViewTimeSeries_MouseDown(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Right) {
                // The menu is shown relative to this control, so the cursor position is converted
                // to this control's coordinates.
                Point coordinates = PointToClient(Cursor.Position);
                contextMenuStripDataGridView.Show(this, coordinates);
            }
        }

        private void DataGridViewTimeSeries_RowPostPaint(object sender, System.Windows.Forms.DataGridViewRowPostPaintEventArgs e)
        {
            var sndr = sender as DataGridView;
            // A 1-based row number, right-aligned in the row header with 5 pixels left free on the
            // right.
            string indexStr = (e.RowIndex + 1).ToString();
            StringFormat format = new StringFormat {
                Alignment = StringAlignment.Far,
                LineAlignment = StringAlignment.Center
            };
            Rectangle headerBounds = new Rectangle(
                e.RowBounds.Left,
                e.RowBounds.Top,
                sndr.RowHeadersWidth-5,
                e.RowBounds.Height);
            e.Graphics.DrawString(indexStr, this.Font, SystemBrushes.ControlText, headerBounds, format);
        }

        /// <summary>
        /// Handles the Click event of the deleteRecordToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void DeleteRecordToolStripMenuItem_Click(object sender, EventArgs e) {
            //Removes from the grid the rows which are deleted
            DeleteOrRecoverRecords(true);
        }

        /// <summary>
        /// Handles the AxisViewChanged event of the msChartTimeSeries control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ViewEventArgs"/> instance containing the event data.</param>
        private void MsChartTimeSeries_AxisViewChanged(object sender, System.Windows.Forms.DataVisualization.Charting.ViewEventArgs e) {
            // Only view changes that follow a click are handled. MouseClick sets the flag, and the
            // first primary y view change after it clears it.
            if (this.m_runZoomYAxisZoomOnce == true) {
                // Find y axis which has changed
                if (e.Axis == msChartTimeSeries.ChartAreas[e.ChartArea.Name].AxisY) {
                    // Cleared first, so the y sync runs once per click. The next two lines express
                    // the new primary view bounds on a 0 to 100 scale of the primary range
                    // captured at mouse-down. That lets the secondary axis be zoomed to the same
                    // fractions of its own view.
                    this.m_runZoomYAxisZoomOnce = false;
                    // Since time series is measured in reverse order, we interpolate 0-100 in another order, and reverse the plot
                    double minOrdinateZoom = BL.Utility.LinearInterpolation(e.Axis.ScaleView.ViewMinimum, m_yAxisMaximum, m_yAxisMinimum, 100, 0);
                    double maxOrdinateZoom = BL.Utility.LinearInterpolation(e.Axis.ScaleView.ViewMaximum, m_yAxisMaximum, m_yAxisMinimum, 100, 0);

                    // If axis are reversed, zoom in the opposite direction
                    if (msChartTimeSeries.ChartAreas[e.ChartArea.Name].AxisY2.IsReversed != msChartTimeSeries.ChartAreas[e.ChartArea.Name].AxisY.IsReversed) {
                        // Reached when exactly one of the two axes is reversed. The mapping runs
                        // against the secondary view and the bounds go to Zoom in swapped order.
                        double y1 = BL.Utility.LinearInterpolation(minOrdinateZoom, 100, 0, msChartTimeSeries.ChartAreas[e.ChartArea.Name].AxisY2.ScaleView.ViewMinimum, msChartTimeSeries.ChartAreas[e.ChartArea.Name].AxisY2.ScaleView.ViewMaximum);
                        double y2 = BL.Utility.LinearInterpolation(maxOrdinateZoom, 100, 0, msChartTimeSeries.ChartAreas[e.ChartArea.Name].AxisY2.ScaleView.ViewMinimum, msChartTimeSeries.ChartAreas[e.ChartArea.Name].AxisY2.ScaleView.ViewMaximum);
                        msChartTimeSeries.ChartAreas[e.ChartArea.Name].AxisY2.ScaleView.Zoom(y2, y1);
                    }
                    else {
                        double y1 = BL.Utility.LinearInterpolation(minOrdinateZoom, 100, 0, msChartTimeSeries.ChartAreas[e.ChartArea.Name].AxisY2.ScaleView.ViewMaximum, msChartTimeSeries.ChartAreas[e.ChartArea.Name].AxisY2.ScaleView.ViewMinimum);
                        double y2 = BL.Utility.LinearInterpolation(maxOrdinateZoom, 100, 0, msChartTimeSeries.ChartAreas[e.ChartArea.Name].AxisY2.ScaleView.ViewMaximum, msChartTimeSeries.ChartAreas[e.ChartArea.Name].AxisY2.ScaleView.ViewMinimum);
                        msChartTimeSeries.ChartAreas[e.ChartArea.Name].AxisY2.ScaleView.Zoom(y1, y2);
                    }
                }

                // Scrollbar is once disapperd when zoomed set it back again
                int idxChart = -1;
                // X scrollbars are switched off everywhere and come back only on the area chosen
                // below, matching ShowHideChartAreas.
                foreach (ChartArea ca in msChartTimeSeries.ChartAreas) {
                    if (ca.Visible)
                        idxChart++;
                    ca.AxisX.ScrollBar.Enabled = false;
                }
                // idxChart is the index of the last visible area. It is 1 when both areas are
                // shown, which selects the lower temperature and conductivity area, and 0 when
                // only the pressure area is shown.
                ChartArea currentChartArea = msChartTimeSeries.ChartAreas[idxChart];
                LabelStyle labelStyle = new LabelStyle() { Enabled = true, Format = GetDateTimeFormatChart(currentChartArea.AxisX.ScaleView.ViewMaximum - currentChartArea.AxisX.ScaleView.ViewMinimum) };
                currentChartArea.AxisX.LabelStyle = labelStyle;
                currentChartArea.AxisX.ScrollBar.Enabled = true;

                // Reset visible
                buttonResetZoom.Visible = true;
                zoomResetToolStripMenuItem.Enabled = true;
            }

        }

        /// <summary>
        /// Handles the CustomizeLegend event of the msChartTimeSeries control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CustomizeLegendEventArgs"/> instance containing the event data.</param>
        private void MsChartTimeSeries_CustomizeLegend(object sender, CustomizeLegendEventArgs e) {
            // The items are rebuilt from every series, enabled or not, so a hidden series keeps an
            // entry that can be clicked to show it again.
            e.LegendItems.Clear();

            foreach (System.Windows.Forms.DataVisualization.Charting.Series serie in msChartTimeSeries.Series) {
                System.Windows.Forms.DataVisualization.Charting.LegendItem lvi = new System.Windows.Forms.DataVisualization.Charting.LegendItem
                {
                    SeriesName = serie.Name,
                    ImageStyle = LegendImageStyle.Rectangle,
                    BorderColor = Color.Transparent,
                    Name = serie.Name + "_legend_item"
                };
                lvi.Cells.Add(LegendCellType.SeriesSymbol, "", ContentAlignment.MiddleLeft);
                lvi.Cells.Add(LegendCellType.Text, serie.LegendText, ContentAlignment.MiddleLeft);
                if (serie.Enabled) {
                    lvi.Color = serie.Color;
                }
                else {
                    // Alpha 100 of 255 fades a disabled series to about 40 percent.
                    lvi.Color = Color.FromArgb(100, serie.Color);
                }
                e.LegendItems.Add(lvi);
            }
        }

        /// <summary>
        /// Handles the DoubleClick event of the msChartTimeSeries control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void MsChartTimeSeries_DoubleClick(object sender, EventArgs e) {
            // buttonResetZoom is visible only after a zoom, so a double click on an unzoomed chart
            // does nothing.
            if (buttonResetZoom.Visible) {
                ResetZoom();
            }
        }

        /// <summary>
        /// Handles the MouseDown event of the msChartTimeSeries control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void MsChartTimeSeries_MouseDown(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Right) {
                Point coordinates = PointToClient(Cursor.Position);
                contextMenuStripGraph.Show(this, coordinates);
            }
            else if (e.Button == MouseButtons.Left) {
                HitTestResult hit = msChartTimeSeries.HitTest(e.X, e.Y);

                if (hit == null)
                    return;
                
                // A left click on a legend entry toggles that series. A click anywhere else in a
                // plot moves the grid to the nearest time.
                LegendItem oLegendItem = hit.Object as LegendItem;

                if (oLegendItem != null) {
                    ShowHideSeries(oLegendItem);
                }
                else {
                    // Use the mouse location to form the start and end points.
                    System.Drawing.Point mouse_loc = e.Location;
                    HitTestResult[] results = msChartTimeSeries.HitTest(mouse_loc.X, mouse_loc.Y, false, new ChartElementType[] { ChartElementType.PlottingArea });

                    // Loop through result of all ChartAreas.
                    foreach (HitTestResult result in results) {
                        if (result.ChartArea != null) {
                            // Captured before the drag zooms, so AxisViewChanged can relate the
                            // new view to the range the user started from.
                            m_yAxisMinimum = msChartTimeSeries.ChartAreas[result.ChartArea.Name].AxisY.ScaleView.ViewMinimum;
                            m_yAxisMaximum = msChartTimeSeries.ChartAreas[result.ChartArea.Name].AxisY.ScaleView.ViewMaximum;
                        }

                        // Plotting Area.
                        if (result.ChartElementType == ChartElementType.PlottingArea && dataGridViewTimeSeries.Rows.Count > 0) {
                            // X values were stored as OLE Automation dates, so the pixel position
                            // maps straight back to a DateTime. This is kept as the anchor for the
                            // range selected on MouseUp.
                            m_dateTimeStart = DateTime.FromOADate(result.ChartArea.AxisX.PixelPositionToValue(mouse_loc.X));
                            SearchDataOnGrid(m_dateTimeStart);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the MouseUp event of the msChartTimeSeries control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        void MsChartTimeSeries_MouseUp(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                if (msChartTimeSeries.HitTest(e.X, e.Y) == null) {
                    return;
                }

                System.Drawing.Point mouse_loc = e.Location;
                HitTestResult[] results = msChartTimeSeries.HitTest(mouse_loc.X, mouse_loc.Y, false, new ChartElementType[] { ChartElementType.PlottingArea });

                // Loop through result of all ChartAreas.
                foreach (HitTestResult result in results) {
                    // Plotting Area.
                    if (result.ChartElementType == ChartElementType.PlottingArea && dataGridViewTimeSeries.Rows.Count > 0) {
                        DateTime endDate = DateTime.FromOADate(result.ChartArea.AxisX.PixelPositionToValue(mouse_loc.X));
                        // Swapped so that a right-to-left drag selects the same range as a
                        // left-to-right one.
                        if (m_dateTimeStart > endDate) {
                            DateTime dateTime = m_dateTimeStart;
                            m_dateTimeStart = endDate;
                            endDate = dateTime;
                        }
                        foreach (DataGridViewRow dataGridViewRow in dataGridViewTimeSeries.Rows) {
                            // Cells[0] is the time column. The range is inclusive, and matching
                            // rows are added to the current selection.
                            if ((DateTime)dataGridViewRow.Cells[0].Value >= m_dateTimeStart && (DateTime)dataGridViewRow.Cells[0].Value <= endDate) {
                                dataGridViewRow.Selected = true;
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the openInExcelToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OpenInExcelToolStripMenuItem_Click(object sender, EventArgs e) {
            SendDataToExcel();
        }

        /// <summary>
        /// Handles the MouseUp event of the splitterChart control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void SplitterChart_MouseUp(object sender, MouseEventArgs e) {
            // Saved when the splitter is released. UserControlDataView_Load applies it only when
            // it is positive.
            Properties.Settings.Default.DataSeriesViewVerticalTableSize = splitterChart.SplitPosition;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Handles the Click event of the toolStripMenuItemClipboard control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ToolStripMenuItemClipboard_Click(object sender, EventArgs e) {
            CopyGraphToClipboard();
        }

        /// <summary>
        /// Handles the Click event of the toolStripMenuItemPrint control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ToolStripMenuItemPrint_Click(object sender, EventArgs e) {
            PrintGraph();
        }

        /// <summary>
        /// Handles the Click event of the toolStripMenuItemSaveAs control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ToolStripMenuItemSaveAs_Click(object sender, EventArgs e) {
            this.ButtonSavePlotPictureAsMetaFile_Click(sender, e);
        }

        /// <summary>
        /// Handles the Click event of the toolStripMenuItemSettings control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ToolStripMenuItemSettings_Click(object sender, EventArgs e) {
            this.ButtonPlotSettings_Click(sender, e);
        }

        /// <summary>
        /// Handles the Click event of the undeleteRecordsToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void UndeleteRecordsToolStripMenuItem_Click(object sender, EventArgs e) {
            DeleteOrRecoverRecords(false);
        }

        /// <summary>
        /// Handles the Load event of the UserControlDataView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void UserControlDataView_Load(object sender, EventArgs e) {
            if (Properties.Settings.Default.DataSeriesViewVerticalTableSize > 0) {
                splitterChart.SplitPosition = Properties.Settings.Default.DataSeriesViewVerticalTableSize;
            }
            // Shown only when the license enables record deletion; a missing license hides them.
            this.buttonSelectData.Visible = (BL.ApplicationController.License?.EnableDeleteTimeSeriesRecordsOption == true);
            this.buttonEnableZoom.Visible = (BL.ApplicationController.License?.EnableDeleteTimeSeriesRecordsOption == true);
        }

        /// <summary>
        /// Handles the Click event of the zoomToFitToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ZoomToFitToolStripMenuItem_Click(object sender, EventArgs e) {
            ResetZoom();
        }

        /// <summary>
        /// Handles the Click event of the zoomXToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ZoomXToolStripMenuItem_Click(object sender, EventArgs e) {
            foreach (ChartArea chartArea in msChartTimeSeries.ChartAreas) {
                SetZoomMethod(chartArea, true, false);
            }
        }

        /// <summary>
        /// Handles the Click event of the zoomXYToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ZoomXYToolStripMenuItem_Click(object sender, EventArgs e) {
            foreach (ChartArea chartArea in msChartTimeSeries.ChartAreas) {
                SetZoomMethod(chartArea, true, true);
            }
        }

        /// <summary>
        /// Handles the Click event of the zoomYToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ZoomYToolStripMenuItem_Click(object sender, EventArgs e) {
            foreach (ChartArea chartArea in msChartTimeSeries.ChartAreas) {
                SetZoomMethod(chartArea, false, true);
            }
        }

        private void ZoomResetToolStripMenuItem_Click(object sender, EventArgs e) {
            ResetZoom();
        }
    }
#pragma warning restore IDE1006 // Naming Styles
}
