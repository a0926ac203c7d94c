/*
 * Runs a two-step wizard dialog that reads live values from a connected diver logger. On the first
 * panel the user enters barometric pressure, a manual measurement and a cable length, and sees the
 * difference between the computed depth to water and that manual measurement. On the second panel
 * the logger is sampled on a timer and the values are plotted. The constructor fills the controls
 * with the value-changed handlers detached, and the Shown handler takes the first reading before
 * attaching them again, so loading saved values never triggers saves or recalculations. Each
 * sample tick replaces m_diverRealTimeData with the logger's current table, and
 * UpdateRealTimeGraph appends one point per series, deriving depth to water from the entered
 * barometric pressure and the selected cable length. With a Dxt connection a second timer keeps
 * the link awake and counts its ticks, ending the session when the allowance is used up.
 */
using DiverOffice.BL;
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Excel = Microsoft.Office.Interop.Excel;
using DataPoint = System.Windows.Forms.DataVisualization.Charting.DataPoint;

namespace DiverOffice.Gui
{
    public partial class FormRealTimeDiverData : Form
    {
        /// <summary>
        /// Keep-alive timer period in milliseconds. The status text multiplies the remaining
        /// keep-alive count by 5, which matches this five-second tick. SetLoggingIntervalTimer
        /// compares the sample interval against this value plus one.
        /// </summary>
        private const int MINIMUMKEEPALIVEINTERVAL = 5000;
        /// <summary>
        /// Passed unchanged to KeepDxtAlive on every keep-alive tick.
        /// </summary>
        private const int TIMEOUTDIVERGATE = 1200;

        /// <summary>
        /// Used as the index into m_realTimeDataSeries. Because InitRealTimeGraph adds the series
        /// in this same order, it is also the index into chartRealTimeData.Series.
        /// AddDataSeriesToGraph relies on both, so the values must stay 0 to 3 in this order.
        /// </summary>
        private enum ParameterList
        {
            pressure = 0,
            waterlevel = 1,
            temperature = 2,
            conductivity = 3
        }

        /// <summary>
        /// Singleton unit controller. It supplies the barometric unit table used both for the combo
        /// box and for converting entered values.
        /// </summary>
        private readonly ApplicationUnitController applicationUnitController;
        /// <summary>
        /// Supplies both cable-length calculation and depth-to-water compensation, so both results
        /// use the same formula source.
        /// </summary>
        private readonly BarometerCompensationController m_barometricCompensationController;
        /// <summary>
        /// Looks up the location by name in the constructor, and creates it lazily the first time
        /// something has to be saved.
        /// </summary>
        private readonly LocationController m_LocationController = LocationController.GetInstance();

        /// <summary>
        /// Indivate if loffer is a CTD type, asked only once
        /// </summary>
        private readonly bool m_IsCtdDiver;

        /// <summary>
        /// Range and conductivity settings of the logger. They choose the tooltip number formats
        /// and whether conductivity is labelled as specific.
        /// </summary>
        private readonly LocationLoggerSettings m_locationLoggerSettings;

        /// <summary>
        /// The name of the location received by the constructor. Used when a new location has to be saved
        /// </summary>
        private readonly string m_LocationName;

        /// <summary>
        /// Owned by the caller. It tells which device type is connected and is switched between
        /// Adcon and Diver reads by RefreshRealTimePressureFromDiver.
        /// </summary>
        private readonly LoggerController m_loggerController;
        /// <summary>
        /// Number of five-second keep-alive ticks allowed in one session. For example, a setting of
        /// 300 gives 60 ticks. This field is also the divisor for the progress bar percentage.
        /// </summary>
        private readonly int m_NumberOfSuccessiveKeepAliveActionsAllowed = Properties.Settings.Default.CommuncationSessionDuration / 5;
        /// <summary>
        /// Holds one slot per ParameterList value. Slot 3 stays null unless the logger is a CTD
        /// type, so any code touching conductivity must check m_IsCtdDiver first.
        /// </summary>
        private readonly Series[] m_realTimeDataSeries = new Series[4];

        /// <summary>
        /// Replaced in CreateDataSeries with the application's current units. The GuiName values
        /// feed labels, legend texts and tooltips.
        /// </summary>
        private ApplicationUnitSelections m_applicationUnitSelections;
        /// <summary>
        /// True until a sample is added by the logging timer. Excel export, copying data to the
        /// clipboard and starting a new run set it back to true. While it is false, closing or
        /// restarting asks before discarding data.
        /// </summary>
        private bool m_dataSaved = true;
        /// <summary>
        /// Replaced wholesale by each successful GetRealTimeDataFromDiver call. Column 1 holds
        /// values, column 2 units and column 3 the timestamp. The row order is read by
        /// RefreshRealTimePressureFromDiver and UpdateRealTimeGraph.
        /// </summary>
        private DataTable m_diverRealTimeData = new DataTable(); //Adcon DL Pressure, waterlevel, temperature, Bararo Pressure, 
        /// <summary>
        /// Set when logging runs with a sample interval of at most 5000 ms. The next sample tick
        /// consumes it by stopping the keep-alive timer.
        /// </summary>
        private bool m_disableKeepDxtTimerAliveOnNextSample;
        /// <summary>
        /// Set only by DxtTimeoutGuiUpdate. It makes the form close with DialogResult.Abort and
        /// keeps the timeout warning visible after an Excel export.
        /// </summary>
        private bool m_disconnected;

        /// <summary>
        /// Null until the location exists in the database. SaveLocation and the manual-measurement
        /// save create it on demand from m_LocationName.
        /// </summary>
        private Location m_Location;

        /// <summary>
        /// True while the sample timer is meant to run. It drives the Start/Stop button toggle and
        /// suppresses the countdown text on keep-alive ticks.
        /// </summary>
        private bool m_loggingRealTimeDataActivated;
        /// <summary>
        /// Filled lazily when a manual measurement is saved.
        /// </summary>
        private ManualMeasurementController m_manualMeasurementController;
        /// <summary>
        /// Counts successful keep-alive ticks since the last ResetDxtTimeOut. When it reaches the
        /// allowance, the session is treated as timed out.
        /// </summary>
        private int m_NumberOfKeepAliveActions;
        /// <summary>
        /// Y view range of the plotting area last clicked with the left button.
        /// ChartRealTimeData_AxisViewChanged uses it as the reference range when it zooms the
        /// secondary axis to match.
        /// </summary>
        private double m_yAxisMinimum;
        private double m_yAxisMaximum;

        /// <summary>
        /// Wizard pages in display order. Here that is panel1 for the inputs and panel2 for the
        /// chart.
        /// </summary>
        private Panel[] arrayPanel;

        /// <summary>
        /// Current wizard page. Its index in arrayPanel drives the Back and Next buttons.
        /// </summary>
        private Panel presentPanel;

        //-----------------------------------------------------------------

        public FormRealTimeDiverData(string locationName, LocationLoggerSettings locationLoggerSettings, LoggerController loggerController)
        {
            // The designer wires every event handler here. DisableEventHandlers detaches the
            // value-changed ones again before any control is filled.
            InitializeComponent();
            // The cursor returns to the default in FormRealTimeDiverData_Shown, after the first
            // reading from the logger.
            Cursor.Current = Cursors.WaitCursor;
            // Overrides the designer interval with the constant, so the timer period and the
            // countdown arithmetic always agree.
            timerKeepDxtAlive.Interval = MINIMUMKEEPALIVEINTERVAL;

            //controllers and references
            m_loggerController = loggerController;
            m_locationLoggerSettings = locationLoggerSettings;
            m_barometricCompensationController = new BarometerCompensationController();
            applicationUnitController = ApplicationUnitController.GetInstance();
            m_LocationName = locationName;
            m_Location = m_LocationController.GetExistingLocation(locationName);
            // Computed once here. CreateDataSeries, InitRealTimeGraph and UpdateRealTimeGraph all
            // branch on it to include or skip the conductivity series.
            m_IsCtdDiver = m_loggerController.Is17CTDDiver() || m_loggerController.Is24CTDDiver() || m_loggerController.Is12CTDDiver();

            // Detaching first means that filling the cable lengths, units, barometric value and
            // sample interval below does not save the location, persist settings or recalculate.
            // FormRealTimeDiverData_Shown attaches the handlers again.
            DisableEventHandlers();
            SetWizardPanels();
            if (m_loggerController.ConnectedDevice.Equals(TypeOfConnectedDevice.Dxt))
            {
                // The counter is still 0 here, so the text shows five times the full allowance.
                // For example, 60 allowed ticks give 300.
                string gui = string.Format(AppStrings.appDxtTimeout, 5 * (m_NumberOfSuccessiveKeepAliveActionsAllowed - m_NumberOfKeepAliveActions));
                ShowToolStripStatusBar(true, gui, 100, false);
            }
            // Shown only after a barometric reading has been taken from a Dxt in
            // RefreshRealTimePressureFromDiver.
            panelDataFromDxtBaro.Visible = false;

            toolStripButtonStartStop.Text = AppStrings.appBtnLoggerStart;

            //set units 
            m_applicationUnitSelections = new ApplicationUnitSelections();
            // Overwrites the instance created on the line above with the controller's current
            // selections.
            m_applicationUnitSelections = ApplicationUnitController.GetInstance().CurrentApplicationUnits;
            labelDiverPressureUnit.Text = m_applicationUnitSelections.DiverPressureUnit.GuiName;
            labelManualMeasurementUnit.Text = m_applicationUnitSelections.LengthUnit.GuiName;
            labelUserDefinedCableLengthUnit.Text = m_applicationUnitSelections.LengthUnit.GuiName;
            labelCalculatedCableLengthUnit.Text = m_applicationUnitSelections.LengthUnit.GuiName;
            labelVerficationUnit.Text = m_applicationUnitSelections.LengthUnit.GuiName;

            // Starts disabled while the manual measurement is empty.
            EnableSaveManualMeasurementButton();

            //If location is already created
            labelMonPointName.Text = (m_Location != null) ? m_Location.Name : m_LocationName;

            //Read cable lenght and Calculated cable length
            LoadAndPopulateCableLength();

            //Barometric
            SetPressureUnitsAndDefaultValues();

            //Get last settings
            comboBoxSampleIntervalUnit.SelectedIndex = Properties.Settings.Default.realTimeDataSampleIntervalUnit;
            // Restoring the interval after its unit means GetSampleIntervalInMs uses both saved
            // values when SetLoggingIntervalTimer runs below.
            numericTextBoxSampleInterval.NumericValue = Properties.Settings.Default.realTimeDataSampleInterval;
            // The saved index is applied only when it is within the combo's item count. Otherwise
            // the combo keeps its designer state.
            if (Properties.Settings.Default.realTimeDataWaterLevelType < comboBoxWaterLevelType.Items.Count)
            {
                comboBoxWaterLevelType.SelectedIndex = Properties.Settings.Default.realTimeDataWaterLevelType;
            }

            //Enable or disable Recalculate button
            EnableRecalculateCableLengthButton();

            //Start timer
            SetLoggingIntervalTimer();

            //Real time data
            CreateDataSeries();
            // Needs the series from CreateDataSeries, because it adds them to the chart by index.
            InitRealTimeGraph();
        }

        /// <summary>
        /// Picks a chart label format from the span of data shown, measured in days. For example,
        /// 0.5 days gives the long time pattern, 3 days gives the date plus time, and 20 days gives
        /// only the short date.
        /// </summary>
        private static string GetDateTimeFormatChart(double timeSpanInDays)
        {
            var dateTimeFormat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;

            if (timeSpanInDays < 1)
            {
                dateTimeFormat = DateTimeFormatInfo.CurrentInfo.LongTimePattern;
            }
            else if (timeSpanInDays < 14)
            {
                dateTimeFormat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern + " " + DateTimeFormatInfo.CurrentInfo.LongTimePattern;
            }

            return dateTimeFormat;
        }

        /// <summary>
        /// Applies the common cursor, zoom and label settings to one chart area. X labels start
        /// hidden, and later code enables them only on the bottom area.
        /// </summary>
        private static void SetAreaStyle(ChartArea ca, double timeSpan)
        {
            ca.CursorX.LineDashStyle = ChartDashStyle.Dash;
            ca.CursorY.LineDashStyle = ChartDashStyle.Dash;
            ca.CursorX.LineColor = Color.YellowGreen;
            ca.CursorY.LineColor = Color.YellowGreen;

            ca.AxisY.IsStartedFromZero = false;

            // The tiny cursor and scroll steps let zoom selections snap to nearly any position
            // instead of whole units.
            ca.CursorX.Interval = 0.0001; // Use a very small interval to make the cursor as precise as possible
            ca.CursorY.Interval = 0.0001; // Use a very small interval to make the cursor as precise as possible
            ca.AxisX.ScaleView.SmallScrollMinSize = 0.0001;
            ca.AxisY.ScaleView.SmallScrollMinSize = 0.0001;

            // The date format is chosen now, even though the labels stay disabled, so that showing
            // them later needs no new format.
            ca.AxisX.LabelStyle = new LabelStyle
                                  {
                                      Enabled = false, Format = GetDateTimeFormatChart(timeSpan)
                                  };

            ca.AxisY2.ScaleView.Zoomable = true;
            ca.AxisY.ScrollBar.Enabled = false;
            ca.AxisY2.ScrollBar.Enabled = false;

            // Y and Y2 labels show at most four decimals, and trailing zeros are dropped.
            ca.AxisY.LabelStyle.Format = "{#.####}";
            ca.AxisY2.LabelStyle.Format = "{#.####}";
        }

        /// <summary>
        /// Returns true only when the user answers Yes. No is the default button, so pressing Enter
        /// keeps the data.
        /// </summary>
        private static bool UserWantToDeleteCurrentData()
        {
            return MessageBox.Show(AppStrings.msgRealTimeDataWasNotSaved, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo,
                                   MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        /// <summary>
        /// Adds the prepared series for one parameter to the named chart area and builds its
        /// tooltip and axis style. The tooltip is reached through Series[(int) parameter], so the
        /// series must be added in ParameterList order, exactly as InitRealTimeGraph does. Pressure
        /// is the default case for unit, digit format and name.
        /// </summary>
        private void AddDataSeriesToGraph(ParameterList parameter, string areaName)
        {
            ChartArea ca = chartRealTimeData.ChartAreas[areaName];
            chartRealTimeData.Series.Add(m_realTimeDataSeries[(int) parameter]);

            string unit = m_applicationUnitSelections.DiverPressureUnit.GuiName;
            string toolTipValueFormat = Utility.GetNumberOfDigitsForPressure(m_locationLoggerSettings.PressureRangeUnit, m_locationLoggerSettings.PressureRangeValue);
            string parameterName = AppStrings.appParameterPressureName;

            switch (parameter)
            {
                case ParameterList.waterlevel:
                    unit = m_applicationUnitSelections.LengthUnit.GuiName;
                    parameterName = AppStrings.appParameterDepthToWaterName;
                    break;

                case ParameterList.temperature:
                    unit = m_applicationUnitSelections.TemperatureUnit.GuiName;
                    toolTipValueFormat = Utility.NumberOfDigitsForTemperature;
                    parameterName = AppStrings.appParameterTemperatureName;
                    break;

                // Conductivity reads its digit format from the logger's conductivity range, and
                // switches to the specific-conductivity name when the settings say Specific.
                case ParameterList.conductivity:
                    unit = m_applicationUnitSelections.ConductivityUnit.GuiName;
                    toolTipValueFormat = Utility.GetNumberOfDigitsForConductivity(m_locationLoggerSettings.ConductivityRangeValue, m_locationLoggerSettings.ConductivityRangeUnit);
                    parameterName = AppStrings.appParameterConductivityName;
                    if (m_locationLoggerSettings.ConductivityType == ConductivityType.Specific.ToString())
                    {
                        parameterName = AppStrings.appParameterSpecificConductivityName;
                    }
                    break;
            }

            // The chart expands #VALX and #VALY when it shows a point's tooltip. The braces carry
            // the date pattern for the time and the number format for the value, followed by the
            // unit.
            chartRealTimeData.Series[(int) parameter].ToolTip = parameterName + "\n" + "#VALX{" + DateTimeFormatInfo.CurrentInfo.ShortDatePattern + " "
                                                                + DateTimeFormatInfo.CurrentInfo.LongTimePattern + "}\n" + "#VALY{"
                                                                + toolTipValueFormat + "} " + unit;
            // Integer division by 1000 and then by 86400 turns every interval below one day into 0
            // days. For example, 30 s gives 30000 / 1000 = 30 and 30 / 86400 = 0, which selects
            // the long time format.
            SetAreaStyle(ca, GetSampleIntervalInMs() / 1000 / 86400);
            SetZoomMethod(ca, true, true);

            // Only PressureLevel drops its X scroll bar. Other areas line up with PressureLevel,
            // so the stacked plots share horizontal positions.
            if (areaName == "PressureLevel")
            {
                ca.AxisX.ScrollBar = new AxisScrollBar { Enabled = false };
            }
            else
            {
                ca.AlignWithChartArea = "PressureLevel";
            }
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            statusStripDxt.Visible = !statusStripDxt.Visible;
        }

        /// <summary>
        /// SetBtnPanProperty disables Back on the first page, so the index here never drops below
        /// 0.
        /// </summary>
        private void ButtonBack_Click(object sender, EventArgs e)
        {
            //Go back one step in the wizard
            presentPanel = arrayPanel[GetPosition(presentPanel) - 1];
            SetBtnPanProperty(GetPosition(presentPanel));
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            //Close form
            Close();
        }

        /// <summary>
        /// Next is disabled on the last page, so the index here stays within arrayPanel.
        /// </summary>
        private void ButtonNext_Click(object sender, EventArgs e)
        {
            //Go forward in the wizard
            presentPanel = arrayPanel[GetPosition(presentPanel) + 1];
            SetBtnPanProperty(GetPosition(presentPanel));
        }

        /// <summary>
        /// Derives a cable length from the current diver pressure, the barometric pressure and the
        /// manual measurement. It then shows the result, enables the calculated option, refreshes
        /// the verification and saves the location.
        /// </summary>
        private void ButtonRecalculateCableLength_Click(object sender, EventArgs e)
        {
            double waterLevel = 1;
            // The button is enabled only when barometric pressure and manual measurement are set.
            // The diver pressure box is not part of that check.
            double compDairPress = (double) (decimal) decimalTextBoxDiverPressure.DecimalValue;
            double manualMeasurement = (double) (decimal) decimalTextBoxManualMeasurement.DecimalValue;
            // The barometric value is converted from the unit picked in the combo. The row is
            // looked up by its gui_name, with single quotes doubled so that DataTable.Select
            // parses the text as one literal, and its third column is used as the unit name.
            double compBarorTogradC
                = UnitConvertWrapper.ConvertValueUnitToApplicationUnit((double) (decimal) decimalTextBoxBarometricPressure.DecimalValue,
                                                                       applicationUnitController.BarometricPressureUnits
                                                                           .AllUnits.Select("gui_name = '" + comboBoxBarometricPressureUnit.Text.Replace("'", "''") + "'")[0]
                                                                           .ItemArray[2]
                                                                           .ToString(), ParameterType.Pressure).Value;

            decimalTextBoxCalculatedCableLength.DecimalValue = (decimal) m_barometricCompensationController.CalculateCableLength(waterLevel, compBarorTogradC, compDairPress, manualMeasurement);
            radioButtonCalculatedCableLength.Enabled = true;
            SetDifferenceDiverVsManualMeasurement();

            // Stores the new calculated length. SaveLocation creates the location first if it does
            // not exist yet.
            SaveLocation();
        }

        /// <summary>
        /// A manual refresh counts as activity. The Dxt countdown is restarted before the logger is
        /// read again.
        /// </summary>
        private void ButtonRefreshDiverPressure_Click(object sender, EventArgs e)
        {
            ResetDxtTimeOut();
            RefreshRealTimePressureFromDiver();
            SetDifferenceDiverVsManualMeasurement();
        }

        private void ButtonResetZoom_Click(object sender, EventArgs e)
        {
            ResetZoom();
        }

        //Manual measurements
        private void ButtonSaveManualMeasurement_Click(object sender, EventArgs e)
        {
            // A manual measurement needs a location ID, so an unsaved location is created first.
            if (m_Location == null)
            {
                m_Location = m_LocationController.AddNewLocation(new Location(m_LocationName, false));
            }

            try
            {
                m_manualMeasurementController = ManualMeasurementController.GetInstance();

                var fomrManualMeasure = new FormManualMeasurements();
                var manualMeasurement = new ManualMeasurement
                                        {
                                            LocationID = m_Location.ID,
                                            LocationName = m_Location.Name,
                                            GuiUnit = m_manualMeasurementController.LengthUnit.GuiName,
                                            Value = (decimal) decimalTextBoxManualMeasurement.DecimalValue
                                        };

                fomrManualMeasure.NewAndEditManualMeasurement(manualMeasurement);

                // After a confirmed save, the last row of the location's measurements is read back
                // and its second column is put into the text box. This can differ from what was
                // typed.
                if (DialogResult.OK == fomrManualMeasure.ShowDialog())
                {
                    DataTable dt = m_manualMeasurementController.GetManualMeasurement(m_Location.ID);
                    DataRow dr = dt.Rows[dt.Rows.Count - 1];
                    decimalTextBoxManualMeasurement.DecimalValue = dr[1];
                }
            }
            catch (CommunicationException cx)
            {
                ResourceManagerWrapper.ShowCommunicationError(cx);
            }
            catch (DataBLException dx)
            {
                ResourceManagerWrapper.ShowDBError(dx.Message, dx);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
        }

        /// <summary>
        /// Converts one diver pressure into depth to water. It uses the entered barometric
        /// pressure, converted to the application unit (0 when empty), and the cable length of
        /// whichever radio button is checked (0 when that box is empty). UpdateRealTimeGraph calls
        /// it for every plotted point, so changing inputs while logging changes later points only.
        /// </summary>
        private double CalculateDepthToWater(double diverPressure)
        {
            const double waterLevel = 1d;
            double barometricPressure;
            double cableLength;

            if (decimalTextBoxBarometricPressure.DecimalValue != null)
            {
                string barometricPressureUnit = applicationUnitController.BarometricPressureUnits
                                                    .AllUnits.Select("gui_name = '" + comboBoxBarometricPressureUnit.Text.Replace("'", "''") + "'")[0]
                                                    .ItemArray[2]
                                                    .ToString();

                barometricPressure = UnitConvertWrapper.ConvertValueUnitToApplicationUnit((double) (decimal) decimalTextBoxBarometricPressure.DecimalValue, barometricPressureUnit, ParameterType.Pressure).Value;
            }
            else
            {
                barometricPressure = 0;
            }

            if (radioButtonUserDefinedCableLength.Checked)
            {
                cableLength = decimalTextBoxCableLength.DecimalValue != null ? (double) (decimal) decimalTextBoxCableLength.DecimalValue : 0;
            }
            else
            {
                cableLength = decimalTextBoxCalculatedCableLength.DecimalValue != null ? (double) (decimal) decimalTextBoxCalculatedCableLength.DecimalValue : 0;
            }

            return m_barometricCompensationController.CompensateToCCableLength(waterLevel, diverPressure, barometricPressure, cableLength);
        }

        /// <summary>
        /// Positive when the computed depth to water exceeds the manual measurement. For example, a
        /// depth of 3.25 and a manual value of 3.20 give 0.05. The caller checks that both boxes
        /// hold values before calling.
        /// </summary>
        private double CalculateDifferenceDiverVsManualMeasurement()
        {
            double manualMeasurement = (double) (decimal) decimalTextBoxManualMeasurement.DecimalValue;
            double diverPressure = (double) (decimal) decimalTextBoxDiverPressure.DecimalValue;

            return CalculateDepthToWater(diverPressure) - manualMeasurement;
        }

        /// <summary>
        /// Resets the toolbar button and the logging flag. The sample timer itself is stopped by
        /// the caller or by GetRealTimeDataFromDiver.
        /// </summary>
        private void ChangeStopButtonToStart()
        {
            toolStripButtonStartStop.Image = Properties.Resources.Diver_Start_32;
            toolStripButtonStartStop.Text = AppStrings.appBtnLoggerStart;
            m_loggingRealTimeDataActivated = false;
        }

        /// <summary>
        /// Keeps the secondary Y axis zoomed in step with the primary one. The primary view limits
        /// are interpolated against the range recorded at mouse-down on a 100-to-0 scale, and the
        /// results are interpolated onto Y2's current view. Which end maps to which depends on
        /// whether the two axes differ in IsReversed. After any view change, every area's X scroll
        /// bar is turned off, and labels and the scroll bar are given to one area only.
        /// </summary>
        private void ChartRealTimeData_AxisViewChanged(object sender, ViewEventArgs e)
        {
            if (e.Axis == chartRealTimeData.ChartAreas[e.ChartArea.Name].AxisY)
            {
                double top = Utility.LinearInterpolation(e.Axis.ScaleView.ViewMinimum, m_yAxisMaximum, m_yAxisMinimum, 100d, 0d);
                double bot = Utility.LinearInterpolation(e.Axis.ScaleView.ViewMaximum, m_yAxisMaximum, m_yAxisMinimum, 100d, 0d);

                if (chartRealTimeData.ChartAreas[e.ChartArea.Name].AxisY2.IsReversed != chartRealTimeData.ChartAreas[e.ChartArea.Name].AxisY.IsReversed)
                {
                    double Y2Min = Utility.LinearInterpolation(top, 100d, 0d, chartRealTimeData.ChartAreas[e.ChartArea.Name].AxisY2.ScaleView.ViewMinimum, chartRealTimeData.ChartAreas[e.ChartArea.Name].AxisY2.ScaleView.ViewMaximum);
                    double Y2Max = Utility.LinearInterpolation(bot, 100d, 0d, chartRealTimeData.ChartAreas[e.ChartArea.Name].AxisY2.ScaleView.ViewMinimum, chartRealTimeData.ChartAreas[e.ChartArea.Name].AxisY2.ScaleView.ViewMaximum);

                    chartRealTimeData.ChartAreas[e.ChartArea.Name].AxisY2.ScaleView.Zoom(Y2Max, Y2Min);
                }
                else
                {
                    double Y2Max = Utility.LinearInterpolation(top, 100d, 0d, chartRealTimeData.ChartAreas[e.ChartArea.Name].AxisY2.ScaleView.ViewMaximum, chartRealTimeData.ChartAreas[e.ChartArea.Name].AxisY2.ScaleView.ViewMinimum);
                    double Y2Min = Utility.LinearInterpolation(bot, 100d, 0d, chartRealTimeData.ChartAreas[e.ChartArea.Name].AxisY2.ScaleView.ViewMaximum, chartRealTimeData.ChartAreas[e.ChartArea.Name].AxisY2.ScaleView.ViewMinimum);

                    chartRealTimeData.ChartAreas[e.ChartArea.Name].AxisY2.ScaleView.Zoom(Y2Max, Y2Min);
                }
            }

            // Starts at -1, so after the loop it is the index of the last visible area. With both
            // areas visible it is 1 (TempCond). With one visible it is 0.
            int visibleNumAreas = -1;
            foreach (ChartArea area in chartRealTimeData.ChartAreas)
            {
                if (area.Visible)
                {
                    visibleNumAreas++;
                }

                area.AxisX.ScrollBar.Enabled = false;
            }

            ChartArea bottomTimeAxis = chartRealTimeData.ChartAreas[visibleNumAreas];
            var ls = new LabelStyle { Enabled = true, Format = GetDateTimeFormatChart(GetTimeSpan()) };

            bottomTimeAxis.AxisX.LabelStyle = ls;
            bottomTimeAxis.AxisX.ScrollBar.Enabled = true;

            // Any axis view change counts as zoomed, so the reset controls become available.
            // ResetZoom hides them again.
            buttonResetZoom.Visible = true;
            resetZoomToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// Rebuilds the legend from the chart series on every redraw. Disabled series keep their
        /// entry but are drawn with alpha 100, which makes them look faded.
        /// </summary>
        private void ChartRealTimeData_CustomizeLegend(object sender, CustomizeLegendEventArgs e)
        {
            e.LegendItems.Clear();

            foreach (Series s in chartRealTimeData.Series)
            {
                var item = new LegendItem
                           {
                               SeriesName = s.Name, ImageStyle = LegendImageStyle.Rectangle, BorderColor = Color.Transparent, Name = s.Name + "_legend_item"
                           };
                item.Cells.Add(LegendCellType.SeriesSymbol, "", ContentAlignment.MiddleLeft);
                item.Cells.Add(LegendCellType.Text, s.LegendText, ContentAlignment.MiddleLeft);
                item.Color = s.Enabled ? s.Color : Color.FromArgb(100, s.Color);//Not visible is more transparent

                e.LegendItems.Add(item);
            }
        }

        /// <summary>
        /// Acts only when a zoom is active, which is signalled by the visible reset button.
        /// </summary>
        private void ChartRealTimeData_DoubleClick(object sender, EventArgs e)
        {
            if (buttonResetZoom.Visible)
            {
                ResetZoom();
            }
        }

        /// <summary>
        /// Right click opens the graph menu at the cursor position, converted to form coordinates.
        /// A left click on a legend item toggles that series. A left click elsewhere records the
        /// clicked area's Y view range, which AxisViewChanged later uses to scale the secondary
        /// axis.
        /// </summary>
        private void ChartRealTimeData_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Point tmp = PointToClient(Cursor.Position);
                contextMenuStripGraph.Show(this, tmp);
                return;
            }

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            HitTestResult hitResult = chartRealTimeData.HitTest(e.X, e.Y);
            if (hitResult == null)
            {
                return;
            }

            var legend = hitResult.Object as LegendItem;
            if (legend != null) //legend
            {
                ShowHideSeries(legend);
                return;
            }

            // This second hit test looks only at plotting areas, ignoring series points drawn on
            // top of them. When more than one area is hit, the last one wins.
            HitTestResult[] htr = chartRealTimeData.HitTest(e.X, e.Y, false, ChartElementType.PlottingArea);

            foreach (HitTestResult res in htr)
            {
                if (res.ChartArea != null)
                {
                    m_yAxisMinimum = chartRealTimeData.ChartAreas[res.ChartArea.Name].AxisY.ScaleView.ViewMinimum;
                    m_yAxisMaximum = chartRealTimeData.ChartAreas[res.ChartArea.Name].AxisY.ScaleView.ViewMaximum;
                }
            }
        }

        /// <summary>
        /// Stops both timers and persists the settings that the handlers changed during the
        /// session.
        /// </summary>
        private void CleanupAfterStopping()
        {
            timerRealTimeDataLoggingInterval.Stop();
            timerKeepDxtAlive.Stop();

            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Removes everything, so InitRealTimeGraph can rebuild the chart from nothing, including
        /// the designer's default area, legend and series.
        /// </summary>
        private void ClearCharts()
        {
            chartRealTimeData.Series.Clear();
            chartRealTimeData.ChartAreas.Clear();
            chartRealTimeData.Legends.Clear();
            chartRealTimeData.Titles.Clear();
        }

        //Pressure
        private void ComboBoxBarometricPressureUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index is persisted at once and restored by SetPressureUnitsAndDefaultValues on
            // the next opening.
            Properties.Settings.Default.realTimeDataBarometricPressureUnit = comboBoxBarometricPressureUnit.SelectedIndex;
            SetDifferenceDiverVsManualMeasurement();
        }

        private void ComboBoxSampleIntervalUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A unit change immediately retimes the sample timer.
            Properties.Settings.Default.realTimeDataSampleIntervalUnit = comboBoxSampleIntervalUnit.SelectedIndex;
            SetLoggingIntervalTimer();
        }

        //Water level type
        private void ComboBoxWaterLevelType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only persisted. Nothing shown here reads the water level type during calculation.
            Properties.Settings.Default.realTimeDataWaterLevelType = comboBoxWaterLevelType.SelectedIndex;
        }

        /// <summary>
        /// Builds tab-separated text: a header row with each series' legend text after a leading
        /// tab, then one row per sample holding the Pressure point's time in local date and long
        /// time format, followed by each series' value to three decimals. Rows follow Series[0],
        /// and m_realTimeDataSeries[j] is the same object as chart series j. Any failure is
        /// swallowed, and the caller still marks the data as saved.
        /// </summary>
        private void CopyDataToClipboard()
        {
            Cursor.Current = Cursors.WaitCursor;
            string strSerieSave = "";
            try
            {
                foreach (Series s in chartRealTimeData.Series)
                {
                    strSerieSave += "\t" + s.LegendText;
                }

                strSerieSave += "\n";
                int num = chartRealTimeData.Series[0].Points.Count;

                for (int index = 0; index < num; index++)
                {
                    strSerieSave += DateTime.FromOADate(chartRealTimeData.Series[0].Points[index].XValue).ToString(DateTimeFormatInfo.CurrentInfo.ShortDatePattern + " " + DateTimeFormatInfo.CurrentInfo.LongTimePattern);
                    for (int j = 0; j < chartRealTimeData.Series.Count; j++)
                    {
                        strSerieSave += "\t" + m_realTimeDataSeries[j].Points[index].YValues[0].ToString("F3");
                    }

                    strSerieSave += "\n";
                }
                Clipboard.SetText(strSerieSave);
            }
            catch (Exception)
            {
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Renders the chart as a bitmap into memory and places that image on the clipboard.
        /// Failures are shown as a common error.
        /// </summary>
        private void CopyGraphToClipboard()
        {
            try
            {
                using (var ms = new MemoryStream())
                {
                    chartRealTimeData.SaveImage(ms, ChartImageFormat.Bmp);
                    var bmp = new Bitmap(ms);
                    Clipboard.SetImage(bmp);
                }
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
        }

        /// <summary>
        /// Builds the series once per form with their names, areas, colours and legend texts.
        /// Pressure and temperature use each area's primary Y axis. Water level and conductivity
        /// use the secondary axis, so each area can show two units side by side. The conductivity
        /// slot is filled only for CTD loggers.
        /// </summary>
        private void CreateDataSeries()
        {
            m_applicationUnitSelections = new ApplicationUnitSelections();
            m_applicationUnitSelections = ApplicationUnitController.GetInstance().CurrentApplicationUnits;

            m_realTimeDataSeries[0] = new Series
                                      {
                                          Name = "Pressure",
                                          ChartType = SeriesChartType.Point,
                                          ChartArea = "PressureLevel",
                                          LegendText = AppStrings.appParameterPressureName + " (" + m_applicationUnitSelections.DiverPressureUnit.GuiName + ")",
                                          Color = Color.Blue,
                                          XValueType = ChartValueType.DateTime,
                                          YAxisType = AxisType.Primary
                                      };
            m_realTimeDataSeries[1] = new Series
                                      {
                                          Name = "WaterLevel",
                                          ChartType = SeriesChartType.Point,
                                          ChartArea = "PressureLevel",
                                          LegendText = String.Format(AppStrings.appParameterDepthToWaterName, m_applicationUnitSelections.LengthUnit.GuiName),
                                          Color = Color.Black,
                                          XValueType = ChartValueType.DateTime,
                                          YAxisType = AxisType.Secondary
                                      };
            m_realTimeDataSeries[2] = new Series
                                      {
                                          Name = "Temperature",
                                          ChartType = SeriesChartType.Point,
                                          ChartArea = "TempCond",
                                          LegendText = AppStrings.appParameterTemperatureName + " (" + m_applicationUnitSelections.TemperatureUnit.GuiName + ")",
                                          Color = Color.Green,
                                          XValueType = ChartValueType.DateTime,
                                          YAxisType = AxisType.Primary
                                      };
            if (m_IsCtdDiver)
            {
                string conductivityGuiText = AppStrings.appParameterConductivityName;
                if (m_locationLoggerSettings.ConductivityType == ConductivityType.Specific.ToString())
                {
                    conductivityGuiText = AppStrings.appParameterSpecificConductivityName;
                }

                m_realTimeDataSeries[3] = new Series
                                          {
                                              Name = "Conductivity",
                                              ChartType = SeriesChartType.Point,
                                              ChartArea = "TempCond",
                                              LegendText = conductivityGuiText + " (" + m_applicationUnitSelections.ConductivityUnit.GuiName + ")",
                                              Color = Color.Red,
                                              XValueType = ChartValueType.DateTime,
                                              YAxisType = AxisType.Secondary
                                          };
            }
        }

        /// <summary>
        /// Keeps the Recalculate button, the saved setting and the verification in step with the
        /// barometric value. A cleared box stores null, so the next opening starts empty.
        /// </summary>
        private void DecimalTextBoxBarometricPressure_DecimalValueChanged(object sender, EventArgs e)
        {
            EnableRecalculateCableLengthButton();
            if (decimalTextBoxBarometricPressure.DecimalValue == null)
            {
                Properties.Settings.Default.realTimeDataBarometricPressureValue = null;
            }
            else
            {
                Properties.Settings.Default.realTimeDataBarometricPressureValue = (decimal) decimalTextBoxBarometricPressure.DecimalValue;
            }
            SetDifferenceDiverVsManualMeasurement();
        }

        //Cable length
        private void DecimalTextBoxCableLength_DecimalValueChanged(object sender, EventArgs e)
        {
            SetDifferenceDiverVsManualMeasurement();
            SaveLocation();
        }

        /// <summary>
        /// Only saves. The verification is refreshed by the code that sets the calculated value.
        /// </summary>
        private void DecimalTextBoxCalculatedCableLength_DecimalValueChanged(object sender, EventArgs e)
        {
            SaveLocation();
        }

        private void DecimalTextBoxManualMeasurement_DecimalValueChanged(object sender, EventArgs e)
        {
            EnableSaveManualMeasurementButton();
            EnableRecalculateCableLengthButton();
            SetDifferenceDiverVsManualMeasurement();
        }

        /// <summary>
        /// Must list the same handlers as EnableEventHandlers. The constructor detaches them and
        /// Shown attaches them again, so each ends with exactly one subscription. The water level
        /// type combo is left attached.
        /// </summary>
        private void DisableEventHandlers()
        {
            radioButtonUserDefinedCableLength.CheckedChanged -= RadioButtonUserDefinedCableLength_CheckedChanged;
            radioButtonCalculatedCableLength.CheckedChanged -= RadioButtonCalculatedCableLength_CheckedChanged;
            decimalTextBoxCableLength.DecimalValueChanged -= DecimalTextBoxCableLength_DecimalValueChanged;
            decimalTextBoxCalculatedCableLength.DecimalValueChanged -= DecimalTextBoxCalculatedCableLength_DecimalValueChanged;
            decimalTextBoxManualMeasurement.DecimalValueChanged -= DecimalTextBoxManualMeasurement_DecimalValueChanged;
            decimalTextBoxBarometricPressure.DecimalValueChanged -= DecimalTextBoxBarometricPressure_DecimalValueChanged;
            comboBoxBarometricPressureUnit.SelectedIndexChanged -= ComboBoxBarometricPressureUnit_SelectedIndexChanged;
            comboBoxSampleIntervalUnit.SelectedIndexChanged -= ComboBoxSampleIntervalUnit_SelectedIndexChanged;
            numericTextBoxSampleInterval.NumericValueChanged -= NumericTextBoxSampleInterval_NumericValueChanged;
        }

        /// <summary>
        /// Keeps Dxt awake during logging
        /// </summary>
        private void DxtKeepAliveOn_Off(bool On)
        {
            if (!m_loggerController.ConnectedDevice.Equals(TypeOfConnectedDevice.Dxt))
            {
                return;
            }

            if (On)
            {
                timerKeepDxtAlive.Start();
            }
            else
            {
                timerKeepDxtAlive.Stop();
            }
        }

        /// <summary>
        /// Puts the form into its terminal disconnected state. Both timers stop, a warning appears
        /// in the status bar, and starting or refreshing is disabled. Closing then returns Abort.
        /// </summary>
        private void DxtTimeoutGuiUpdate()
        {
            timerKeepDxtAlive.Stop();
            timerRealTimeDataLoggingInterval.Stop();

            m_disconnected = true;

            ShowToolStripStatusBar(true, AppStrings.appMsgDxtConnectionTimedOut, null, true);
            toolStripButtonStartStop.Enabled = false;
            buttonRefreshDiverPressure.Enabled = false;
        }

        private void EnableEventHandlers()
        {
            radioButtonUserDefinedCableLength.CheckedChanged += RadioButtonUserDefinedCableLength_CheckedChanged;
            radioButtonCalculatedCableLength.CheckedChanged += RadioButtonCalculatedCableLength_CheckedChanged;
            decimalTextBoxCableLength.DecimalValueChanged += DecimalTextBoxCableLength_DecimalValueChanged;
            decimalTextBoxCalculatedCableLength.DecimalValueChanged += DecimalTextBoxCalculatedCableLength_DecimalValueChanged;
            decimalTextBoxManualMeasurement.DecimalValueChanged += DecimalTextBoxManualMeasurement_DecimalValueChanged;
            decimalTextBoxBarometricPressure.DecimalValueChanged += DecimalTextBoxBarometricPressure_DecimalValueChanged;
            comboBoxBarometricPressureUnit.SelectedIndexChanged += ComboBoxBarometricPressureUnit_SelectedIndexChanged;
            comboBoxSampleIntervalUnit.SelectedIndexChanged += ComboBoxSampleIntervalUnit_SelectedIndexChanged;
            numericTextBoxSampleInterval.NumericValueChanged += NumericTextBoxSampleInterval_NumericValueChanged;
        }

        private void EnableRecalculateCableLengthButton()
        {
            //Recalculate button
            buttonRecalculateCableLength.Enabled = (decimalTextBoxBarometricPressure.DecimalValue != null) && (decimalTextBoxManualMeasurement.DecimalValue != null);
        }

        private void EnableSaveManualMeasurementButton()
        {
            //Save manual measurement button
            buttonSaveManualMeasurement.Enabled = (decimalTextBoxManualMeasurement.DecimalValue != null);
        }

        /// <summary>
        /// Closing with unsaved samples asks first. Answering No cancels the close and leaves
        /// timers and settings untouched. Either confirmed path stops the timers and saves the
        /// settings.
        /// </summary>
        private void FormRealTimeDiverData_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_dataSaved)
            {
                CleanupAfterStopping();
            }
            else if (UserWantToDeleteCurrentData())
            {
                CleanupAfterStopping();
            }
            else
            {
                e.Cancel = true;
            }

            DialogResult = m_disconnected ? DialogResult.Abort : DialogResult.OK;
        }

        /// <summary>
        /// The first reading happens here, once the form is visible. When it returns rows, the
        /// graph gets its first point. Only afterwards are the value-changed handlers attached.
        /// </summary>
        private void FormRealTimeDiverData_Shown(object sender, EventArgs e)
        {
            RefreshRealTimePressureFromDiver();
            if (m_diverRealTimeData.Rows.Count > 0)
            {
                UpdateRealTimeGraph();
            }
            EnableEventHandlers();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Returns -1 when the panel is not in arrayPanel.
        /// </summary>
        private int GetPosition(Panel presentPanel)
        {
            return Array.FindIndex(arrayPanel, Panel => Panel == presentPanel);
        }

        /// <summary>
        /// Reads the logger's current values into m_diverRealTimeData and returns true only when a
        /// new table was taken. When the type ID is "20" or could not be read, nothing changes and
        /// false is returned. Any exception stops the sample timer, shows an error and returns
        /// false. The wait cursor is always restored.
        /// </summary>
        private bool GetRealTimeDataFromDiver()
        {
            bool dataRead = false;
            Cursor = Cursors.WaitCursor;

            try
            {
                string typeID;
                bool typeIdRead = LoggerController.GetInstance().ReadTypeId(out typeID);
                if ((typeID != "20") && typeIdRead)
                {
                    ManualMeasurementController mm = ManualMeasurementController.GetInstance();
                    mm.ReadActualValues();
                    m_diverRealTimeData = mm.ActualValues;
                    dataRead = true;
                }
            }
            catch (CommunicationException cx)
            {
                timerRealTimeDataLoggingInterval.Stop();
                ResourceManagerWrapper.ShowCommunicationError(cx);
            }
            catch (Exception ex)
            {
                timerRealTimeDataLoggingInterval.Stop();
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            return dataRead;
        }

        /// <summary>
        /// Index 0 means hours, 1 means minutes, and anything else means seconds. The value is cut
        /// to a whole number before it is multiplied, so 1.5 hours gives 3,600,000 ms. The largest
        /// allowed input, 99 hours, gives 356,400,000 ms, which fits an int.
        /// </summary>
        private int GetSampleIntervalInMs()
        {
            int interval;
            switch (comboBoxSampleIntervalUnit.SelectedIndex)
            {
                case 0: //hours
                    interval = (int) (decimal) numericTextBoxSampleInterval.NumericValue * 3600 * 1000;
                    break;

                case 1: //min
                    interval = (int) (decimal) numericTextBoxSampleInterval.NumericValue * 60 * 1000;
                    break;

                default: //sec
                    interval = (int) (decimal) numericTextBoxSampleInterval.NumericValue * 1000;
                    break;
            }

            return interval;
        }

        /// <summary>
        /// Span in days between the first and the last Pressure point, so that series must hold at
        /// least one point. With a single point the span is 0, and the sample interval is used
        /// instead. That fallback is also 0 for intervals under a day.
        /// </summary>
        private double GetTimeSpan()
        {
            double timeSpan = chartRealTimeData.Series["Pressure"].Points[chartRealTimeData.Series["Pressure"].Points.Count - 1].XValue - chartRealTimeData.Series["Pressure"].Points[0].XValue;
            if (timeSpan == 0)
            {
                timeSpan = GetSampleIntervalInMs() / 1000 / 86400;
            }

            return timeSpan;
        }

        /// <summary>
        /// Rebuilds the chart with two stacked areas: PressureLevel for pressure and depth to
        /// water, and TempCond for temperature and, on CTD loggers, conductivity. Series are added
        /// in ParameterList order, so chart indexes 0 to 3 match the enum. Each axis line takes its
        /// series colour. Only TempCond shows X labels, because it sits at the bottom.
        /// </summary>
        private void InitRealTimeGraph()
        {
            ClearCharts();
            SetLegend();

            chartRealTimeData.Titles.Add(m_LocationName);
            chartRealTimeData.ChartAreas.Add("PressureLevel");
            ChartArea ca = chartRealTimeData.ChartAreas["PressureLevel"];
            var ls = new LabelStyle
                     { Enabled = false, Format = GetDateTimeFormatChart(GetSampleIntervalInMs() / 1000 / 86400) };
            ca.AxisX.LabelStyle = ls;
            ca.AxisY.MajorGrid.LineWidth = 0;
            ca.AxisY2.MajorGrid.LineWidth = 0;
            ca.AxisY.IsStartedFromZero = false;
            ca.AxisY2.IsStartedFromZero = false;

            AddDataSeriesToGraph(ParameterList.pressure, "PressureLevel");
            ca.AxisY.LineColor = chartRealTimeData.Series[0].Color;
            ca.AxisY.LineWidth = 2;
            AddDataSeriesToGraph(ParameterList.waterlevel, "PressureLevel");
            ca.AxisY2.LineColor = chartRealTimeData.Series[1].Color;
            ca.AxisY2.LineWidth = 2;
            // Reversing Y2 makes larger depths to water plot lower, while pressure on Y rises
            // upward.
            ca.AxisY2.IsReversed = true;
            ca.BorderDashStyle = ChartDashStyle.Solid;

            chartRealTimeData.ChartAreas.Add("TempCond");
            ChartArea ca2 = chartRealTimeData.ChartAreas["TempCond"];
            ca2.AxisY.MajorGrid.LineWidth = 0;
            ca2.AxisY2.MajorGrid.LineWidth = 0;
            ca2.AxisY.LineColor = ForeColor;
            ca2.AxisY.IsStartedFromZero = false;
            ca2.AxisY2.IsStartedFromZero = false;
            ca2.BorderDashStyle = ChartDashStyle.Solid;
            AddDataSeriesToGraph(ParameterList.temperature, "TempCond");
            ca2.AxisY.LineColor = chartRealTimeData.Series[2].Color;
            ca2.AxisY.LineWidth = 2;
            if (m_IsCtdDiver)
            {
                AddDataSeriesToGraph(ParameterList.conductivity, "TempCond");
                ca2.AxisY2.LineColor = chartRealTimeData.Series[3].Color;
                ca2.AxisY2.LineWidth = 2;
            }
            var ls2 = new LabelStyle
                      { Enabled = true, Format = GetDateTimeFormatChart(GetSampleIntervalInMs() / 1000 / 86400) };
            ca2.AxisX.LabelStyle = ls2;

            chartRealTimeData.Invalidate();
        }

        /// <summary>
        /// Fills the cable-length controls from the stored location. A barometric location disables
        /// every cable-length and barometric input and skips the rest. Otherwise the calculated
        /// option is enabled only when a calculated value exists, and the radio buttons reflect the
        /// stored choice. This runs while the handlers are detached, so nothing is saved here.
        /// </summary>
        private void LoadAndPopulateCableLength()
        {
            if (m_Location != null)
            {
                //Barometric Smart probe
                if (m_Location.IsBaro)
                {
                    decimalTextBoxCableLength.Enabled = false;
                    decimalTextBoxCalculatedCableLength.Enabled = false;

                    radioButtonCalculatedCableLength.Enabled = false;
                    radioButtonUserDefinedCableLength.Enabled = false;
                    decimalTextBoxBarometricPressure.Enabled = false;
                    comboBoxBarometricPressureUnit.Enabled = false;
                    return;
                }

                if (m_Location.CalculatedCableLength != null)
                {
                    decimalTextBoxCalculatedCableLength.DecimalValue = m_Location.CalculatedCableLength.Value;
                    radioButtonCalculatedCableLength.Enabled = true;
                }
                else
                {
                    radioButtonCalculatedCableLength.Enabled = false;
                }

                if (m_Location.CableLength != null)
                {
                    decimalTextBoxCableLength.DecimalValue = m_Location.CableLength.Value;
                }

                radioButtonCalculatedCableLength.Checked = m_Location.UseCalculatedCableLength;
                radioButtonUserDefinedCableLength.Checked = !m_Location.UseCalculatedCableLength;
            }
            else
            {
                radioButtonCalculatedCableLength.Enabled = false;
            }
        }

        /// <summary>
        /// An empty box is ignored, so the timer keeps its last interval.
        /// </summary>
        private void NumericTextBoxSampleInterval_NumericValueChanged(object sender, EventArgs e)
        {
            if (numericTextBoxSampleInterval.NumericValue != null)
            {
                Properties.Settings.Default.realTimeDataSampleInterval = (int) (decimal) numericTextBoxSampleInterval.NumericValue;
                SetLoggingIntervalTimer();
            }
        }

        //cable length 
        private void RadioButtonCalculatedCableLength_CheckedChanged(object sender, EventArgs e)
        {
            radioButtonUserDefinedCableLength.Checked = !radioButtonCalculatedCableLength.Checked;
            decimalTextBoxCableLength.Enabled = !radioButtonCalculatedCableLength.Checked;
            SetDifferenceDiverVsManualMeasurement();
            SaveLocation();
        }

        /// <summary>
        /// Mirror of the calculated handler. The calculated box is disabled while the user-defined
        /// length is in use.
        /// </summary>
        private void RadioButtonUserDefinedCableLength_CheckedChanged(object sender, EventArgs e)
        {
            radioButtonCalculatedCableLength.Checked = !radioButtonUserDefinedCableLength.Checked;
            decimalTextBoxCalculatedCableLength.Enabled = !radioButtonUserDefinedCableLength.Checked;
            SetDifferenceDiverVsManualMeasurement();
            SaveLocation();
        }

        /// <summary>
        /// For a Dxt, the barometric value and unit are read first, with the device switched to its
        /// Adcon type; the device is then switched back before the diver read. The diver's first
        /// row gives the pressure. With an interface cable, the row at the logger's channel count
        /// gives the cable's barometric value and unit. The second read overwrites the table, so
        /// the order of these steps matters.
        /// </summary>
        private void RefreshRealTimePressureFromDiver()
        {
            if (m_loggerController.ConnectedDevice == TypeOfConnectedDevice.Dxt)
            {
                m_loggerController.DxtDiverType = DxtController.DiverType.Adcon;
                if (GetRealTimeDataFromDiver())
                {
                    decimalTextBoxBarometricPressure.DecimalValue = m_diverRealTimeData.Rows[0].ItemArray[1];
                    comboBoxBarometricPressureUnit.Text = (string) m_diverRealTimeData.Rows[0].ItemArray[2];
                    // SetDifferenceDiverVsManualMeasurement hides this panel on every run, so it
                    // stays visible only until the next recalculation.
                    panelDataFromDxtBaro.Visible = true;
                }
                m_loggerController.DxtDiverType = DxtController.DiverType.Diver;
            }

            if (GetRealTimeDataFromDiver())
            {
                decimalTextBoxDiverPressure.DecimalValue = m_diverRealTimeData.Rows[0].ItemArray[1];

                if (m_loggerController.UsbReadingUnit?.Type == TypeOfReadingUnit.Interface_Cable)
                {
                    decimalTextBoxBarometricPressure.DecimalValue = m_diverRealTimeData.Rows[m_loggerController.GetLoggerNumberOfChannels()].ItemArray[1];
                    comboBoxBarometricPressureUnit.Text = (string) m_diverRealTimeData.Rows[m_loggerController.GetLoggerNumberOfChannels()].ItemArray[2];
                    panelDataFromInterfaceCableBaro.Visible = true;
                }
            }
        }

        /// <summary>
        /// Restarts the Dxt session. The keep-alive timer is stopped, the count goes back to zero,
        /// a full bar and full countdown are shown, and the timer starts again, so its next tick is
        /// a whole period away.
        /// </summary>
        private void ResetDxtTimeOut()
        {
            if (!m_loggerController.ConnectedDevice.Equals(TypeOfConnectedDevice.Dxt))
            {
                return;
            }

            DxtKeepAliveOn_Off(false);

            m_NumberOfKeepAliveActions = 0;
            string gui = string.Format(AppStrings.appDxtTimeout, 5 * m_NumberOfSuccessiveKeepAliveActionsAllowed);
            ShowToolStripStatusBar(true, gui, 100, false);
            DxtKeepAliveOn_Off(true);
        }

        /// <summary>
        /// Undoes every stacked zoom on all axes of every area. Int16.MaxValue is a count of views
        /// to undo that is larger than any real zoom history.
        /// </summary>
        private void ResetZoom()
        {
            foreach (ChartArea ca in chartRealTimeData.ChartAreas)
            {
                ca.AxisX.ScaleView.ZoomReset(Int16.MaxValue);
                ca.AxisY.ScaleView.ZoomReset(Int16.MaxValue);
                ca.AxisY2.ScaleView.ZoomReset(Int16.MaxValue);
            }

            buttonResetZoom.Visible = false;
            resetZoomToolStripMenuItem.Enabled = false;
        }

        private void ResetZoomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ResetZoom();
        }

        //database
        private bool SaveLocation()
        {
            if (m_Location == null)
            {
                m_Location = m_LocationController.AddNewLocation(new Location(m_LocationName, false));
            }

            return SaveLocationInDatabase();
        }

        /// <summary>
        /// Empty boxes leave the stored lengths unchanged. Values are saved in the application's
        /// length unit under its export name. Any failure shows the full exception text and returns
        /// false.
        /// </summary>
        private bool SaveLocationInDatabase()
        {
            bool locationSaved = true;

            try
            {
                string lengthUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthUnit.ExportName;
                if (decimalTextBoxCalculatedCableLength.DecimalValue != null)
                {
                    m_Location.CalculatedCableLength = new ValueUnit((double) (decimal) decimalTextBoxCalculatedCableLength.DecimalValue, lengthUnit);
                }

                if (decimalTextBoxCableLength.DecimalValue != null)
                {
                    m_Location.CableLength = new ValueUnit((double) (decimal) decimalTextBoxCableLength.DecimalValue, lengthUnit);
                }
                m_LocationController.ModifyLocation(m_Location);
            }
            catch (Exception ex)
            {
                locationSaved = false;
                ResourceManagerWrapper.ShowCommonError(ex.ToString(), ex);
            }

            return locationSaved;
        }

        /// <summary>
        /// Writes the chart data to a new Excel workbook through COM interop. Legend texts go in
        /// row 1 from column B, and each sample goes in a following row, with the OA date in column
        /// A and the series values beside it. On success the workbook is shown and the data counts
        /// as saved. A COMException is reported as Excel not being available.
        /// </summary>
        private void SendDataToExcel()
        {
            Cursor.Current = Cursors.WaitCursor;

            ShowToolStripStatusBar(true, AppStrings.toolstripDataViewExportingData, 0, false);
            try
            {
                Excel.Application xlApp = new Excel.Application();

                if (xlApp == null)
                {
                    throw new ArgumentNullException(AppStrings.msgDataViewExcelCouldNotStart);
                }

                var xlWorkSheet = (Excel.Worksheet) ((Excel._Workbook) xlApp.Application.Workbooks.Add(true)).ActiveSheet;
                // The sheet is named after the location in lower case.
                xlWorkSheet.Name = m_LocationName.ToLower();

                Excel.Range dateTimeCol = xlWorkSheet.get_Range("A:A");
                // Columns B to E cover the at most four series.
                Excel.Range measurementsCol = xlWorkSheet.get_Range("B:E");

                if (xlWorkSheet == null)
                {
                    throw new ArgumentNullException(AppStrings.msgDataViewCouldNotCreateWorksheet);
                }

                int x = 1;
                foreach (Series s in chartRealTimeData.Series)
                {
                    x++;
                    xlWorkSheet.Cells[1, x] = s.LegendText;
                }

                int total = chartRealTimeData.Series[0].Points.Count;
                // The progress bar is updated about ten times. With 250 points the step is 1 + 25
                // = 26, so updates happen at i = 0, 26, 52, and so on. At i = 52 the bar shows 52
                // * 100 / 250 = 20.
                int percentage = 1 + chartRealTimeData.Series[0].Points.Count / 10;
                for (int i = 0; i < total; i++)
                {
                    // The integer and real quotients match only when i is a multiple of the step.
                    if (i / percentage == (double) i / percentage)
                    {
                        toolStripDxtProgressBar.Value = i * 100 / total;
                    }

                    x = 1;
                    xlWorkSheet.Cells[i + 2, x] = chartRealTimeData.Series[0].Points[i].XValue;

                    for (int j = 0; j < chartRealTimeData.Series.Count; j++)
                    {
                        xlWorkSheet.Cells[i + 2, x + 1] = chartRealTimeData.Series[j].Points[i].YValues;
                        x++;
                    }
                }

                if ((measurementsCol != null) && (dateTimeCol != null))
                {
                    // Column A shows the OA dates in the local date and time pattern. The .NET
                    // AM/PM specifier 't' is removed from the pattern before it is handed to
                    // Excel.
                    dateTimeCol.NumberFormat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern + " " + DateTimeFormatInfo.CurrentInfo.LongTimePattern.Replace("t", "").Trim();
                    measurementsCol.NumberFormat = "0.000";
                    measurementsCol.Columns.AutoFit();
                    dateTimeCol.Columns.AutoFit();
                }

                xlApp.Visible = true;
                m_dataSaved = true;
            }
            catch (ArgumentNullException anex)
            {
                MessageBox.Show(anex.Message, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                MessageBox.Show(AppStrings.msgRealTimeDiverDataExcelNotAvailable, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                if (m_disconnected)
                {
                    ShowToolStripStatusBar(true, AppStrings.appMsgDxtConnectionTimedOut, null, true);
                }
                else
                {
                    statusStripDxt.Visible = false;
                }
            }
        }

        /// <summary>
        /// Updates the title with the step number and step count, enables Back and Next according
        /// to the position, shows the current page and hides its neighbours. With two pages only
        /// the first and last branches run.
        /// </summary>
        private void SetBtnPanProperty(int presentPanelPosition)
        {
            int lastPanelPosition = arrayPanel.Length - 1;
            Text = string.Format(AppStrings.appFormTitleRealTimeData, presentPanelPosition + 1, lastPanelPosition + 1);
            if (presentPanelPosition == 0)
            {
                buttonBack.Enabled = false; //does not allow to go back the first panel
                buttonNext.Enabled = true;
                arrayPanel[presentPanelPosition].Visible = true; //display the first panel
                arrayPanel[presentPanelPosition + 1].Visible = false; //Hide the next panel
            }
            else if (presentPanelPosition == lastPanelPosition)
            {
                buttonBack.Enabled = true;
                buttonNext.Enabled = false;
                arrayPanel[presentPanelPosition].Visible = true; //display the last panel
                arrayPanel[presentPanelPosition - 1].Visible = false; //Hide the previous panel
            }
            else
            {
                buttonBack.Enabled = true;
                buttonNext.Enabled = true;
                arrayPanel[presentPanelPosition].Visible = true; //display the present panel
                arrayPanel[presentPanelPosition + 1].Visible = false; //Hide the next panel
                arrayPanel[presentPanelPosition - 1].Visible = false; //Hide the previous panel
            }
        }

        /// <summary>
        /// Shows the difference between the depth to water computed from the diver pressure and the
        /// manual measurement. This happens only when diver pressure, barometric pressure and
        /// manual measurement are all set, a barometric unit other than the first list entry is
        /// selected, and at least one cable length exists. Otherwise the box is emptied.
        /// </summary>
        private void SetDifferenceDiverVsManualMeasurement()
        {
            panelDataFromDxtBaro.Visible = false;
            if ((decimalTextBoxDiverPressure.DecimalValue != null) && (decimalTextBoxBarometricPressure.DecimalValue != null) && (decimalTextBoxManualMeasurement.DecimalValue != null) && (comboBoxBarometricPressureUnit.SelectedIndex != 0) && ((decimalTextBoxCableLength.DecimalValue != null) || (decimalTextBoxCalculatedCableLength.DecimalValue != null)))
            {
                double verification = CalculateDifferenceDiverVsManualMeasurement();
                // The number of decimals comes from the pressure digit helper, called with the
                // diver pressure unit and the difference itself.
                string numberOfDigits = Utility.GetNumberOfDigitsForPressure(m_applicationUnitSelections.DiverPressureUnit.ExportName, verification);
                textBoxVerification.Text = verification.ToString(numberOfDigits);
            }
            else
            {
                textBoxVerification.Text = "";
            }
        }

        private void SetLegend()
        {
            var legend = new Legend { Docking = Docking.Bottom, BorderColor = Color.Transparent };

            chartRealTimeData.Legends.Add(legend);
        }

        /// <summary>
        /// Sets the sample period. When logging is active and samples come every 5000 ms or faster,
        /// the next sample tick is told to stop the keep-alive timer. In every other case the
        /// keep-alive timer is started, which has an effect only with a Dxt.
        /// </summary>
        private void SetLoggingIntervalTimer()
        {
            timerRealTimeDataLoggingInterval.Interval = GetSampleIntervalInMs();
            if ((timerRealTimeDataLoggingInterval.Interval < MINIMUMKEEPALIVEINTERVAL + 1) && m_loggingRealTimeDataActivated)
            {
                m_disableKeepDxtTimerAliveOnNextSample = true;
            }
            else
            {
                DxtKeepAliveOn_Off(true);
            }
        }

        /// <summary>
        /// The unit list is copied, so that binding the combo does not tie it to the controller's
        /// own table. The saved index is applied after the default SelectedValue and therefore wins
        /// over it. The saved barometric value is then restored.
        /// </summary>
        private void SetPressureUnitsAndDefaultValues()
        {
            //Set barometric pressure combo box unit name and value
            DataTable dtUnits = applicationUnitController.BarometricPressureUnits.AllUnits.Copy();
            comboBoxBarometricPressureUnit.DataSource = dtUnits;
            comboBoxBarometricPressureUnit.DisplayMember = applicationUnitController.DiverPressureUnits.DisplayMemberInDataTable;
            comboBoxBarometricPressureUnit.ValueMember = applicationUnitController.DiverPressureUnits.ValueMemberInDataTable;
            comboBoxBarometricPressureUnit.SelectedValue = applicationUnitController.CurrentApplicationUnits.DiverPressureUnit.UnitID;
            comboBoxBarometricPressureUnit.SelectedIndex = Properties.Settings.Default.realTimeDataBarometricPressureUnit;
            decimalTextBoxBarometricPressure.DecimalValue = Properties.Settings.Default.realTimeDataBarometricPressureValue;
        }

        /// <summary>
        /// Starts on the input page with the graph page hidden.
        /// </summary>
        private void SetWizardPanels()
        {
            arrayPanel = new[] { panel1, panel2 };
            presentPanel = arrayPanel[0];
            panel1.Visible = true;
            panel2.Visible = false;
            SetBtnPanProperty(0);
        }

        /// <summary>
        /// Lets the user move the cursor and drag a zoom selection on the chosen axes.
        /// </summary>
        private void SetZoomMethod(ChartArea ca, bool zoomX, bool zoomY)
        {
            ca.CursorX.IsUserEnabled = zoomX;
            ca.CursorX.IsUserSelectionEnabled = zoomX;
            ca.CursorY.IsUserEnabled = zoomY;
            ca.CursorY.IsUserSelectionEnabled = zoomY;
        }

        /// <summary>
        /// Toggles the clicked series. Each area is shown only while one of its series is enabled.
        /// X labels move to TempCond when it is visible, and to PressureLevel when it is not. The
        /// conductivity state is read only when four series exist, so on non-CTD loggers TempCond
        /// depends on temperature alone.
        /// </summary>
        private void ShowHideSeries(LegendItem legendItem)
        {
            double timeSpan = GetTimeSpan();
            bool hasConductivity = false;
            if (chartRealTimeData.Series.Count == 4)
            {
                hasConductivity = chartRealTimeData.Series["Conductivity"].Enabled;
            }

            switch (legendItem.SeriesName)
            {
                case "Pressure":
                    chartRealTimeData.Series["Pressure"].Enabled = !chartRealTimeData.Series["Pressure"].Enabled;
                    break;

                case "WaterLevel":
                    chartRealTimeData.Series["WaterLevel"].Enabled = !chartRealTimeData.Series["WaterLevel"].Enabled;
                    break;

                case "Conductivity":
                    chartRealTimeData.Series["Conductivity"].Enabled = !chartRealTimeData.Series["Conductivity"].Enabled;
                    hasConductivity = chartRealTimeData.Series["Conductivity"].Enabled;
                    break;

                case "Temperature":
                    chartRealTimeData.Series["Temperature"].Enabled = !chartRealTimeData.Series["Temperature"].Enabled;
                    break;
            }

            if (!chartRealTimeData.Series["Pressure"].Enabled && !chartRealTimeData.Series["WaterLevel"].Enabled)
            {
                chartRealTimeData.ChartAreas["PressureLevel"].Visible = false;
            }
            else
            {
                chartRealTimeData.ChartAreas["PressureLevel"].Visible = true;
            }

            if (!hasConductivity && !chartRealTimeData.Series["Temperature"].Enabled)
            {
                chartRealTimeData.ChartAreas["TempCond"].Visible = false;
                chartRealTimeData.ChartAreas["PressureLevel"].AxisX.LabelStyle = new LabelStyle { Enabled = true, Format = GetDateTimeFormatChart(timeSpan) };
            }
            else
            {
                chartRealTimeData.ChartAreas["TempCond"].Visible = true;
                chartRealTimeData.ChartAreas["TempCond"].AxisX.LabelStyle = new LabelStyle { Enabled = true, Format = GetDateTimeFormatChart(timeSpan) };
                chartRealTimeData.ChartAreas["PressureLevel"].AxisX.LabelStyle = new LabelStyle
                                                                                 {
                                                                                     Enabled = false, Format = GetDateTimeFormatChart(timeSpan)
                                                                                 };
            }
        }

        /// <summary>
        /// An empty message hides the text, and a null value hides the progress bar. The warning
        /// image follows showWarning. When showStatusBar is false, only the strip is hidden and its
        /// items stay as they were.
        /// </summary>
        private void ShowToolStripStatusBar(bool showStatusBar, string textMessage, int? progressBarValue,
                                            bool showWarning)
        {
            if (showStatusBar)
            {
                if (textMessage != "")
                {
                    toolStripStatusDxtLabel.Text = textMessage;
                    toolStripStatusDxtLabel.Visible = true;
                }
                else
                {
                    toolStripStatusDxtLabel.Visible = false;
                }

                if (progressBarValue != null)
                {
                    toolStripDxtProgressBar.Value = (int) progressBarValue;
                    toolStripDxtProgressBar.Visible = true;
                }
                else
                {
                    toolStripDxtProgressBar.Visible = false;
                }

                toolStripStatusDxtImage.Visible = showWarning;
            }

            statusStripDxt.Visible = showStatusBar;
        }

        /// <summary>
        /// Calls the Dxt once per tick. A successful call counts as one keep-alive action. The
        /// session ends when a call fails, throws, or the count reaches the allowance. While not
        /// logging, the remaining share is shown as a bar and a countdown. For example, 12 of 60
        /// actions give 100 - 1200 / 60 = 80 percent.
        /// </summary>
        private void TimerKeepDxtAlive_Tick(object sender, EventArgs e)
        {
            bool dxtWorks = false;
            Cursor = Cursors.WaitCursor;
            try
            {
                dxtWorks = m_loggerController.KeepDxtAlive(TIMEOUTDIVERGATE);
            }
            catch
            {
                DxtTimeoutGuiUpdate();
            }
            finally
            {
                Cursor = Cursors.Default;

                // The count is increased only after a successful call, because the && skips the
                // increment when the call fails.
                if (dxtWorks && (++m_NumberOfKeepAliveActions < m_NumberOfSuccessiveKeepAliveActionsAllowed))
                {
                    //everything is working (no timeout, connection to to the diver)
                    if (!m_loggingRealTimeDataActivated)
                    {
                        //show message when is  not logging
                        int progressBarValue = 100 - 100 * m_NumberOfKeepAliveActions / m_NumberOfSuccessiveKeepAliveActionsAllowed;
                        if (progressBarValue > 100)
                        {
                            progressBarValue = 100;
                        }

                        if (progressBarValue < 0)
                        {
                            progressBarValue = 0;
                        }

                        string gui = string.Format(AppStrings.appDxtTimeout, 5 * (m_NumberOfSuccessiveKeepAliveActionsAllowed - m_NumberOfKeepAliveActions));
                        ShowToolStripStatusBar(true, gui, progressBarValue, false);
                    }
                }
                else //something wrong: 
                {
                    DxtTimeoutGuiUpdate();
                    MessageBox.Show(AppStrings.appMsgDxtConnectionTimedOut, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
        }

        /// <summary>
        /// Takes one sample per tick. A failed read turns the button back to Start and returns
        /// without plotting. For a Dxt, a pending flag first stops the keep-alive timer. A
        /// successful read restarts that timer, so its next tick is a full period away. Every
        /// plotted sample marks the data as unsaved.
        /// </summary>
        private void TimerRealTimeDataLoggingInterval_Tick(object sender, EventArgs e)
        {
            if (m_loggerController.ConnectedDevice.Equals(TypeOfConnectedDevice.Dxt))
            {
                if (m_disableKeepDxtTimerAliveOnNextSample)
                {
                    timerKeepDxtAlive.Stop();
                    m_disableKeepDxtTimerAliveOnNextSample = false;
                }

                if (!GetRealTimeDataFromDiver())
                {
                    ChangeStopButtonToStart();
                    return;
                }

                if (timerKeepDxtAlive.Enabled)
                {
                    timerKeepDxtAlive.Stop();
                    timerKeepDxtAlive.Start(); //reset the time to zero if dxt is alive
                }

                UpdateRealTimeGraph();
                m_dataSaved = false;
            }
            else
            {
                if (!GetRealTimeDataFromDiver())
                {
                    ChangeStopButtonToStart();
                    return;
                }

                UpdateRealTimeGraph();
                m_dataSaved = false;
            }
        }

        //Graph events
        private void ToolStripButtonExcel_Click(object sender, EventArgs e)
        {
            SendDataToExcel();
        }

        //TOOLBAR EVENTS
        private void ToolStripButtonHelp_Click(object sender, EventArgs e)
        {
            // Opens the user manual at the page for this dialog.
            HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.66.html");
        }

        /// <summary>
        /// Toggles logging. Stopping halts the sample timer and restarts the Dxt countdown.
        /// Starting requires saved data or a confirmed discard, clears all points and turns the
        /// series back into point charts. When the interval is over 2000 ms, the first sample is
        /// taken at once instead of waiting a full period. Either way, the wizard moves to the
        /// graph page if it is on the first one.
        /// </summary>
        private void ToolStripButtonStartStop_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (m_loggingRealTimeDataActivated)
            {
                timerRealTimeDataLoggingInterval.Stop();
                ResetDxtTimeOut();
                ChangeStopButtonToStart();
            }
            else if (m_dataSaved || UserWantToDeleteCurrentData())
            {
                timerRealTimeDataLoggingInterval.Start();

                //update toolbar
                toolStripButtonStartStop.Image = Properties.Resources.Diver_Stop_32;
                toolStripButtonStartStop.Text = AppStrings.appBtnLoggerStop;
                m_loggingRealTimeDataActivated = true;

                //remove previous data
                m_dataSaved = true;
                statusStripDxt.Visible = false;
                foreach (Series s in chartRealTimeData.Series)
                {
                    s.Points.Clear();
                    s.ChartType = SeriesChartType.Point;
                }

                //first take does not have keepDXT alive
                if (timerRealTimeDataLoggingInterval.Interval > 2000)
                {
                    TimerRealTimeDataLoggingInterval_Tick(null, null);
                }
            }
            if (GetPosition(presentPanel) == 0)
            {
                ButtonNext_Click(null, null);
            }
            Cursor.Current = Cursors.Default;
        }

        private void ToolStripMenuItemClipboard_Click(object sender, EventArgs e)
        {
            CopyGraphToClipboard();
        }

        /// <summary>
        /// Copying counts as saving, even when the copy itself failed silently.
        /// </summary>
        private void ToolStripMenuItemCopyDataToClipboard_Click(object sender, EventArgs e)
        {
            CopyDataToClipboard();
            m_dataSaved = true;
        }

        /// <summary>
        /// Appends one sample at the timestamp in row 0, column 3. Pressure comes from row 0 and
        /// temperature from row 1. Depth to water is computed from the pressure, and on CTD loggers
        /// conductivity comes from row 2. From the fourth point on, all series switch from points
        /// to lines. This happens once, because the check looks for the Point chart type.
        /// </summary>
        private void UpdateRealTimeGraph()
        {
            var time = (DateTime) m_diverRealTimeData.Rows[0].ItemArray[3];
            var realPressure = (double) (decimal) m_diverRealTimeData.Rows[0].ItemArray[1];
            var realTemperature = (double) (decimal) m_diverRealTimeData.Rows[1].ItemArray[1];

            m_realTimeDataSeries[0].Points.Add(new DataPoint(time.ToOADate(), realPressure));
            m_realTimeDataSeries[2].Points.Add(new DataPoint(time.ToOADate(), realTemperature));

            m_realTimeDataSeries[1].Points.Add(new DataPoint(time.ToOADate(), CalculateDepthToWater(realPressure)));

            //Smart probe
            if (m_IsCtdDiver)
            {
                var realCon = (double) (decimal) m_diverRealTimeData.Rows[2].ItemArray[1];
                m_realTimeDataSeries[3].Points.Add(new DataPoint(time.ToOADate(), realCon));
            }

            //show lines
            if ((m_realTimeDataSeries[0].Points.Count > 3) && (m_realTimeDataSeries[0].ChartType == SeriesChartType.Point))
            {
                foreach (Series s in chartRealTimeData.Series)
                {
                    s.ChartType = SeriesChartType.Line;
                }
            }
            chartRealTimeData.Refresh();
        }
    }
}
