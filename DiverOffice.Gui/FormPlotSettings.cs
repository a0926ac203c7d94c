/*
 * A dialog for editing how each parameter of the plot controller's current data series is charted:
 * axis min and max, autoscale, inverted axis, line or bar style and series color, plus the three
 * title parts and the legend flag. The parameterless constructor builds a DataTable and binds it
 * to the grid. Load restores the two checkbox states from application settings and fills the table
 * from CurrentDataSeries. Apply checks the min and max text, pushes each row and then the
 * chart-wide settings to the PlotController, and closes with OK. Grid events open a color picker
 * and lock or unlock the min and max cells as autoscale changes.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using DiverOffice.BL;
using DiverOffice.Gui.Properties;

namespace DiverOffice.Gui
{
    public partial class FormPlotSettings : Form
    {
        /// <summary>
        /// The grid's data source. Min and max are kept as text so any user input can be held and
        /// then checked on Apply. GetGrid hands out this same instance.
        /// </summary>
        private DataTable m_parametersForPlotSettings;
        /// <summary>
        /// Singleton set in the parameterless constructor; its CurrentDataSeries is both where the
        /// rows come from and what SavePlotSettings writes back.
        /// </summary>
        private PlotController m_plotController;
        /// <summary>
        /// These indexes follow the grid's column order (FormPlotSettings.Designer.cs), where
        /// Autoscale comes before Inverted, unlike the table built in
        /// InicializeParameterForPlotSettingsDataTable.
        /// </summary>
        const int COLUMN_COLOR_INDEX = 8;
        /// <summary>
        /// PopulatePlotSettingsData reads Cells[0] and Cells[8] as literals, so moving the ID or
        /// color column means changing those literals as well as these constants.
        /// </summary>
        const int COLUMN_PARAMETER_ID_INDEX = 0;
        const int COLUMN_MIN_INDEX = 2;
        const int COLUMN_MAX_INDEX = 3;
        const int COLUMN_AXIS_AUTOSCALE_INDEX = 5;

        public FormPlotSettings(bool init)
        {
            // this form will be initialized from parent form
        }

        /// <summary>
        /// Column names match the grid columns' DataPropertyName values, so binding pairs them by
        /// name and not by position.
        /// </summary>
        private void InicializeParameterForPlotSettingsDataTable()
        {
            m_parametersForPlotSettings = new DataTable();
            m_parametersForPlotSettings.Columns.Add("parameter_id", Type.GetType("System.Int32"));
            m_parametersForPlotSettings.Columns.Add("parameter_gui_name", Type.GetType("System.String"));
            m_parametersForPlotSettings.Columns.Add("min_value", Type.GetType("System.String"));
            m_parametersForPlotSettings.Columns.Add("max_value", Type.GetType("System.String"));
            m_parametersForPlotSettings.Columns.Add("unit", Type.GetType("System.String"));
            m_parametersForPlotSettings.Columns.Add("chart_axis_inverted", Type.GetType("System.Boolean"));
            m_parametersForPlotSettings.Columns.Add("chart_axis_autoscale", Type.GetType("System.Boolean"));
            m_parametersForPlotSettings.Columns.Add("style_name", Type.GetType("System.String"));
            m_parametersForPlotSettings.Columns.Add("chart_series_color", Type.GetType("System.String"));
            (dataGridViewParameters.Columns["dataGridViewComboBoxColumnStyle"] as DataGridViewComboBoxColumn).Items.Clear();
            // Replaces the grid combo column's designer items with comboBoxStyle's texts, so
            // style_name values written on load are in the cell's value list; a combo cell value
            // missing from Items makes DataGridView raise DataError.
            for (int i = 0; i < comboBoxStyle.Items.Count; i++)
            {
                (dataGridViewParameters.Columns["dataGridViewComboBoxColumnStyle"] as DataGridViewComboBoxColumn).Items.Add(comboBoxStyle.Items[i].ToString());
            }
            // Together with the grid's AllowUserToAddRows setting, this keeps the bound grid from
            // showing a blank new row.
            m_parametersForPlotSettings.DefaultView.AllowNew = false;
        }


        /// <summary>
        /// Returns a numeric format string for double.ToString. Pressure, baro and conductivity
        /// derive it from the GUI range's unit and value, temperature uses a fixed one, and any
        /// other type gets the unknown-parameter default.
        /// </summary>
        private string GetNumberOfDecimalDigits(LoggerParameter loggerParameter)
        {
            string numberOfDecimalDigits = Utility.NumberOfDigitsForUnknownParameter;
            if (loggerParameter.ParameterType == ParameterType.PRESSURE || loggerParameter.ParameterType == ParameterType.BARO)
                numberOfDecimalDigits = Utility.GetNumberOfDigitsForPressure(loggerParameter.RangeOnGUIUnit.ExportUnit, loggerParameter.RangeOnGUIUnit.Value);
            else if (loggerParameter.ParameterType == ParameterType.TEMPERATURE)
                numberOfDecimalDigits = Utility.NumberOfDigitsForTemperature;
            else if (loggerParameter.ParameterType == ParameterType.CONDUCTIVITY)
                numberOfDecimalDigits = Utility.GetNumberOfDigitsForConductivity(loggerParameter.RangeOnGUIUnit.Value,loggerParameter.RangeOnGUIUnit.ExportUnit);
            return numberOfDecimalDigits;
        }

        public FormPlotSettings()
        {
            // Must come first: the table setup below reads comboBoxStyle and the grid's style
            // column, which exist only after InitializeComponent.
            InitializeComponent();
            m_plotController = PlotController.GetInstance();
            InicializeParameterForPlotSettingsDataTable();
            dataGridViewParameters.EditMode = DataGridViewEditMode.EditOnEnter;
            // Bound after the table's columns exist, so each designer column attaches to its
            // DataPropertyName.
            dataGridViewParameters.DataSource = m_parametersForPlotSettings;
            foreach (DataGridViewColumn column in dataGridViewParameters.Columns)
            {
                if (column.ValueType == Type.GetType("System.Double"))
                {
                    column.DefaultCellStyle.Format = "F3";
                }
            }
        }

        /// <summary>
        /// Rebuilds one row per parameter, then styles the grid rows that binding created from
        /// them.
        /// </summary>
        private void PopulatePlotSettingsData()
        {
            m_parametersForPlotSettings.Rows.Clear();
            int counter = 0;
            foreach (LoggerParameter lp in m_plotController.CurrentDataSeries.ParameterList)
            {
                DataRow newRow = m_parametersForPlotSettings.NewRow();
                newRow["parameter_id"] = lp.ParameterID;
                newRow["parameter_gui_name"] = lp.ParameterGUIName;
                string numberOfDecimalDigits = GetNumberOfDecimalDigits(lp);
                // Starts from the reference and range maximum in GUI units; the checks below can
                // replace either value. Example with autoscale on: reference 0, range 10, chart
                // min 0, chart max 5 gives max 5, because chart max differs from the range, while
                // min stays 0.
                newRow["min_value"] = lp.ReferenceOnGUIUnit.Value.ToString(numberOfDecimalDigits);
                newRow["max_value"] = lp.RangeMaxValueOnGUIUnit.Value.ToString(numberOfDecimalDigits);
                if (!lp.AxisAutoscale)
                {
                    newRow["max_value"] = lp.ChartMaxValue.Value.ToString(numberOfDecimalDigits);
                    newRow["min_value"] = lp.ChartMinValue.Value.ToString(numberOfDecimalDigits);
                }
                if (lp.ChartMaxValue.Value != lp.RangeOnGUIUnit.Value)
                {
                    newRow["max_value"] = lp.ChartMaxValue.Value.ToString(numberOfDecimalDigits); 
                }
                if (lp.ChartMinValue.Value != lp.ReferenceOnGUIUnit.Value)
                {
                    newRow["min_value"] = lp.ChartMinValue.Value.ToString(numberOfDecimalDigits);
                }
                // The unit is taken from ChartMinValue.
                newRow["unit"] = lp.ChartMinValue.ExportUnit;
                // The text at index ChartTypeID, the reverse of the lookup in SavePlotSettings. An
                // ID past comboBoxStyle's two items throws, and Load's handler reports it.
                newRow["style_name"] = (string)comboBoxStyle.Items[(int)lp.ChartTypeID].ToString();
                // Must be integer text: the color loop below and SavePlotSettings read it back
                // with Convert.ToInt32.
                newRow["chart_series_color"] = lp.ChartSeriesColor.ToString();
                newRow["chart_axis_inverted"] = lp.AxisInverted;
                newRow["chart_axis_autoscale"] = lp.AxisAutoscale;
                m_parametersForPlotSettings.Rows.Add(newRow);
                counter++;
            }
            // Marks the freshly loaded rows as unchanged, so the table starts with no pending
            // edits.
            m_parametersForPlotSettings.AcceptChanges();
            // Paints each color cell in its own color, background and text alike, so the number is
            // hidden. It then sets whether min and max are editable from that row's autoscale
            // value.
            foreach (DataGridViewRow dr in dataGridViewParameters.Rows)
            {
                foreach (DataRow row in m_parametersForPlotSettings.Rows)
                {
                    if (row["parameter_id"].Equals(dr.Cells[0].Value))
                    {
                        // FromArgb(int) takes alpha from the top byte, matching the ToArgb value
                        // the color picker stores.
                        Color color = Color.FromArgb(Convert.ToInt32(dr.Cells[8].Value));
                        dr.Cells[8].Style.BackColor = color;
                        dr.Cells[8].Style.ForeColor = color;
                    }
                }
                RefreshMinMaxStyle(dr.Index);
            }
            // Setting index 3 on part 1 or part 2 fires the shared handler, which clears it to -1.
            // Part 3 has no handler and keeps it.
            comboBoxTopplotTitlePart1.SelectedIndex = (int)m_plotController.CurrentDataSeries.Settings.ChartTitleID1;
            comboBoxTopplotTitlePart2.SelectedIndex = (int)m_plotController.CurrentDataSeries.Settings.ChartTitleID2;
            comboBoxTopplotTitlePart3.SelectedIndex = (int)m_plotController.CurrentDataSeries.Settings.ChartTitleID3;
            checkBoxLegend.Checked = m_plotController.CurrentDataSeries.Settings.ShowLegend;
        }

        /// <summary>
        /// Row -1 (the header) is ignored. With autoscale checked, min and max become read-only and
        /// take a left-aligned copy of the unit cell's grey style, so they look like the other
        /// read-only columns. Otherwise an empty style restores the column defaults. A value other
        /// than true, DBNull included, counts as unchecked.
        /// </summary>
        private void RefreshMinMaxStyle(int row)
        {
            if(row<0)return;
            if (dataGridViewParameters.Rows[row].Cells["dataGridViewCheckBoxColumnAutoscale"].Value.Equals(true))
            {
                dataGridViewParameters.Rows[row].Cells[COLUMN_MIN_INDEX].ReadOnly = true;
                dataGridViewParameters.Rows[row].Cells[COLUMN_MAX_INDEX].ReadOnly = true;

                DataGridViewCellStyle s = dataGridViewParameters.Rows[row].Cells["dataGridViewTextBoxColumnUnit"].InheritedStyle.Clone();
                s.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGridViewParameters.Rows[row].Cells[COLUMN_MIN_INDEX].Style = s;
                dataGridViewParameters.Rows[row].Cells[COLUMN_MAX_INDEX].Style = s;
            }
            else
            {
                dataGridViewParameters.Rows[row].Cells[COLUMN_MIN_INDEX].ReadOnly = false;
                dataGridViewParameters.Rows[row].Cells[COLUMN_MAX_INDEX].ReadOnly = false;
                dataGridViewParameters.Rows[row].Cells[COLUMN_MIN_INDEX].Style = new DataGridViewCellStyle();
                dataGridViewParameters.Rows[row].Cells[COLUMN_MAX_INDEX].Style = new DataGridViewCellStyle();
            }
        }


        /// <summary>
        /// Exceptions are shown here and not rethrown, so buttonApply_Click goes on to close the
        /// form after a failed save.
        /// </summary>
        private void SavePlotSettings()
        {
            try
            {
                ChartAxis chartAxis;
                ChartType chartType;
                foreach (DataRow row in m_parametersForPlotSettings.Rows)
                {
                    // The axis is always Left, and the chart type falls back to Line before each
                    // row's lookup.
                    chartAxis = ChartAxis.Left;
                    chartType = ChartType.Line;
                    for (int i = 0; i < comboBoxStyle.Items.Count; i++)
                    {
                        if (row["style_name"].ToString() == comboBoxStyle.Items[i].ToString())
                        {
                            // The item index becomes the ChartType value, so ChartType numbering
                            // must follow comboBoxStyle's item order. If no item matches, Line
                            // stays.
                            chartType = (ChartType)i;
                            break;
                        }
                    }

                    row.AcceptChanges();

                    // A direct unbox, valid because the column is typed Int32. The id is also the
                    // key into ParameterList, whose ChartMaxValue unit serves for both the new max
                    // and the new min.
                    int param_id = (int)row["parameter_id"];
                    // Max is passed before min. Both are parsed with the current culture, which is
                    // also the culture used when they were formatted on load.
                    m_plotController.SavePlotSettings4Parameters(Convert.ToInt32(row["parameter_id"]), chartAxis, chartType,
                        new ValueUnit(double.Parse((string)row["max_value"]), m_plotController.CurrentDataSeries.ParameterList[param_id].ChartMaxValue.ExportUnit),
                        new ValueUnit(double.Parse((string)row["min_value"]), m_plotController.CurrentDataSeries.ParameterList[param_id].ChartMaxValue.ExportUnit),
                        (bool)row["chart_axis_inverted"], (bool)row["chart_axis_autoscale"], Convert.ToInt32(row["chart_series_color"]), checkBoxSetAsDefaultSettings.Checked, checkBoxApplytoAll.Checked);
                }
                // Title indexes may be -1 after the handler clears a selection.
                m_plotController.SavePlotSettings(
                    false,
                    checkBoxLegend.Checked,
                    comboBoxTopplotTitlePart1.SelectedIndex,
                    comboBoxTopplotTitlePart2.SelectedIndex,
                    comboBoxTopplotTitlePart3.SelectedIndex,
                    checkBoxSetAsDefaultSettings.Checked,
                    checkBoxApplytoAll.Checked
                    );
            }
            catch (DataBLException ex)
            {
                ResourceManagerWrapper.ShowDBError(ex.Message, ex);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
        }

        /// <summary>
        /// Saved settings replace the designer defaults for both checkboxes before the rows load.
        /// Any failure shows its message and stack trace, and the form stays open.
        /// </summary>
        private void FormPlotSettings_Load(object sender, EventArgs e)
        {
            try
            {
                checkBoxApplytoAll.Checked = Settings.Default.plotSettingsApplyToAll;
                checkBoxSetAsDefaultSettings.Checked = Settings.Default.plotSettingSetAsDefault;
                PopulatePlotSettingsData();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message + "****" + exc.StackTrace);
            }
        }

        /// <summary>
        /// The number check must run first, because the two later checks call double.Parse
        /// unguarded. Example: min 5 and max 2 fails the second check. Min 3 and max 3 fails the
        /// third only when autoscale is off.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            if (!AreMaxAndMinValuesNumbers())
            {
                MessageBox.Show(AppStrings.appMsgInvalidMaxMin, ResourceManagerWrapper.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            if (!IsMaxBiggerThanMin())
            {
                MessageBox.Show(AppStrings.appMsgMaxSmallerThanMin, ResourceManagerWrapper.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            if (!AreMaxAndMinValuesEqual())
            {
                MessageBox.Show(AppStrings.appMsgMaxMinAreEqual, ResourceManagerWrapper.MessageBoxTitle,
                              MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            SavePlotSettings();
            Settings.Default.plotSettingsApplyToAll = checkBoxApplytoAll.Checked;
            Settings.Default.plotSettingSetAsDefault = checkBoxSetAsDefaultSettings.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// An empty row set passes. Text that does not parse, empty text, or a non-string value
        /// throws, and the first such row makes the result false.
        /// </summary>
        private bool AreMaxAndMinValuesNumbers()
        {
            foreach (DataRow dataRow in m_parametersForPlotSettings.Rows)
            {
                try
                {
                    double.Parse((string)dataRow["max_value"]);
                    double.Parse((string)dataRow["min_value"]);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only a strictly smaller max fails. Equal values pass here and are judged by
        /// AreMaxAndMinValuesEqual.
        /// </summary>
        private bool IsMaxBiggerThanMin()
        {
            double max, min;
            foreach (DataRow dataRow in m_parametersForPlotSettings.Rows)
            {
                max = double.Parse((string)dataRow["max_value"]);
                min = double.Parse((string)dataRow["min_value"]);

                if (max < min)
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Returns false when any row with autoscale off has equal max and min. Rows with autoscale
        /// on may have equal values.
        /// </summary>
        private bool AreMaxAndMinValuesEqual()
        {
            double max, min;
            foreach (DataRow dataRow in m_parametersForPlotSettings.Rows)
            {
                max = double.Parse((string)dataRow["max_value"]);
                min = double.Parse((string)dataRow["min_value"]);

                if (max == min && !(bool)dataRow["chart_axis_autoscale"])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only Apply calls SavePlotSettings, so edits made before Cancel never reach the
        /// controller.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                HelpManager.GetInstance().OpenHelp(this,"Diver-Office_UsersManual.1.24.html");
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowBLCustomError(AppStrings.appMsgHelpFileNotFound, ex);
            }
        }

        /// <summary>
        /// KeyPreview, set in the designer, lets F1 reach the form from any focused control.
        /// </summary>
        private void FormPlotSettings_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                buttonHelp_Click(sender, e);
            }
        }

        public DataTable GetGrid
        {
            // Returns the live table, so callers see the same rows and edits as the grid.
            get { return m_parametersForPlotSettings; }
        }

        private void dataGridViewParameters_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks have row -1 and are skipped. The picker opens on the cell's current
            // color.
            if (e.ColumnIndex == COLUMN_COLOR_INDEX && e.RowIndex >= 0)
            {
                colorDialog.Color = dataGridViewParameters.CurrentCell.Style.BackColor;
                if (colorDialog.ShowDialog() == DialogResult.OK)
                {
                    // Stores the ARGB integer, the form SavePlotSettings converts with
                    // Convert.ToInt32. All four style colors are set to it so the number stays
                    // hidden even while the cell is selected.
                    dataGridViewParameters.CurrentCell.Value = colorDialog.Color.ToArgb();
                    dataGridViewParameters.CurrentCell.Style.BackColor = colorDialog.Color;
                    dataGridViewParameters.CurrentCell.Style.ForeColor = colorDialog.Color;
                    dataGridViewParameters.CurrentCell.Style.SelectionBackColor = colorDialog.Color;
                    dataGridViewParameters.CurrentCell.Style.SelectionForeColor = colorDialog.Color;
                 
                }
            }
        }

        private void dataGridViewParameters_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only the autoscale column changes whether min and max are editable.
            if (e.ColumnIndex == COLUMN_AXIS_AUTOSCALE_INDEX)
                RefreshMinMaxStyle(e.RowIndex);
        }

        private void comboBoxTopplotTitlePart1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The title part 1 and part 2 combos share this handler. Setting -1 raises the event
            // again, but -1 does not match, so it does not loop.
            if ((sender as ComboBox).SelectedIndex == (int)ChartTitleID.START_END_DATETIME) //because here is defined "START_END_DATETIME = 3"
                (sender as ComboBox).SelectedIndex = -1;
        }
    }
}
