/*
 * Lists the flow measurements of one location in a read-only grid, and lets the user add, edit,
 * delete or import them. PopulateDataGridWithFlowMeasurements sets the location fields and the
 * controller that every button handler uses, so it has to run before any of them. It loads a fresh
 * table, converts each stored value into the current application unit and binds the table to the
 * grid. New and edit open a modal dialog that changes a DateTimeData in place. A value inside the
 * allowed range is saved, and the grid is then rebuilt by calling the populate method again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Data;
using System.Windows.Forms;

using DiverOffice.BL;
using DiverOffice.Gui.Properties;

namespace DiverOffice.Gui.Controls
{
    public class UserControlFlowMeasurement : UserControl
    {

        #region Private fields
        private const int NEW_ID = -1;
        private int m_projectId;
        private int m_locationId;
        private String m_locationName;
        /// <summary>
        /// Plain column header text without the unit suffix, read once from the designer text by
        /// the constructor.
        /// </summary>
        private string m_value_header;
        /// <summary>
        /// Null until PopulateDataGridWithFlowMeasurements runs; the new, edit and delete handlers
        /// call into it.
        /// </summary>
        private FlowMeasurementController m_flowMeasurementController;
        /// <summary>
        /// MAX is an exclusive upper bound and MIN an inclusive lower bound for entered values.
        /// Both are compared with the number in the application unit, not the stored unit.
        /// </summary>
        private const int MAX = 1000000;
        private const int MIN = 0;
        #endregion // Private fields to manage state

        #region Designer fields
        private IContainer components;
        private Panel panelButtons;
        private Button buttonEdit;
        private ToolTip toolTip1;
        private Button buttonDelete;
        private Button buttonNew;
        /// <summary>
        /// Grid columns are looked up by their designer names (date_time, Value, unit_id, data_id)
        /// and bound to table columns in the populate method.
        /// </summary>
        private DataGridView dataGridView;
        private Button buttonImport;
        private DataGridViewTextBoxColumn date_time;
        private DataGridViewTextBoxColumn Value;
        private DataGridViewTextBoxColumn unit_id;
        private DataGridViewTextBoxColumn data_id;
        #endregion

        #region Constructor
        public UserControlFlowMeasurement()
        {
            // Has to run before the header read below, because the columns do not exist until it
            // does.
            InitializeComponent();
            // Kept once from the designer text so each repopulation appends the unit suffix to the
            // plain header instead of stacking "(unit) (unit)".
            m_value_header = dataGridView.Columns["Value"].HeaderText;
        }

        #endregion // Constructor

        #region Mangement functions (Populates and updates discharge measurements)
        /// <summary>
        /// Errors go to the common error dialog instead of propagating. Edit, new and delete call
        /// this again after each change, with the stored ids, to reload the grid.
        /// </summary>
        public void PopulateDataGridWithFlowMeasurements(int projectId, int locationId, string locationName)
        {
            try
            {
                m_locationId = locationId;
                m_locationName = locationName;
                // The project id is not used by the query below; it is kept only so reloads can
                // pass it back in.
                m_projectId = projectId;
                // The button handlers use this controller, so this method must run before any of
                // them.
                m_flowMeasurementController = FlowMeasurementController.GetInstance();
                // Only the location id selects rows. Each call returns a new table, so values are
                // converted from their stored units every time and never converted twice.
                DataTable dataTable = m_flowMeasurementController.GetFlowMeasurements(m_locationId);

                // Convert the values from SI-unit to application unit
                ConvertValues(dataTable);
                // These mappings tie grid columns to table column names; a renamed table column
                // leaves its grid column empty.
                dataGridView.Columns["date_time"].DataPropertyName = "date_time";
                dataGridView.Columns["date_time"].DefaultCellStyle.Format = CultureManager.FullDateTimePattern;
                dataGridView.Columns["Value"].DataPropertyName = "value";
                dataGridView.Columns["unit_id"].DataPropertyName = "volumePerTime_unit_id";
                dataGridView.Columns["data_id"].DataPropertyName = "flow_measurement_id";

                // Binding replaces the previous data source, so the table from the last reload is
                // no longer shown.
                dataGridView.DataSource = dataTable;
                // Stops the bound view from offering a blank row for new entries; additions go
                // through the dialog.
                dataTable.DefaultView.AllowNew = false;
                // The unit name is appended to the saved plain header; for a header "Value" and a
                // unit named "l/s" this gives "Value (l/s)".
                dataGridView.Columns["Value"].HeaderText = m_value_header + " (" + ApplicationUnitController.GetInstance().CurrentApplicationUnits.VolumePerTime.GuiName + ")";
                dataGridView.Refresh();
            }
            catch (Exception ex)
            {
                // The common error dialog shows the exception message, and the grid stays as it
                // was before this call.
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            return;
        }
        #endregion

        #region Convert function
        /// <summary>
        /// Rewrites each row's value from its stored unit into the current application unit in
        /// place. From then on the grid shows, and edit reads back, application-unit numbers. A
        /// null table is left untouched.
        /// </summary>
        private void ConvertValues(DataTable dataTable)
        {
            if (dataTable != null)
            {
                // A unit id that is not an integer makes int.Parse throw. The error reaches the
                // caller's catch before the grid is rebound, so the grid keeps its earlier rows.
                int rows = dataTable.Rows.Count;
                // The singleton is fetched once, outside the loop, and reused for every row.
                ApplicationUnitController controller = ApplicationUnitController.GetInstance();
                for (int i = 0; i < rows; i++)
                {
                    // Convert each row
                    int UnitId = int.Parse(dataTable.Rows[i]["volumePerTime_unit_id"].ToString());
                    // The unit is taken per row, so readings stored in different units can sit in
                    // one table.
                    ApplicationUnit unit = controller.VolumePerTimeUnits.GetApplicationUnit(UnitId);

                    // Convert the value and change the row
                    double value = UnitConvertWrapper.ConvertVolumePerTimeToApplicationUnit(double.Parse(dataTable.Rows[i]["value"].ToString()), unit.ExportName);
                    // The unit id column is not changed here; only the value is replaced with the
                    // converted double.
                    dataTable.Rows[i]["value"] = value;

                }
            }
        }

        #endregion

        #region EventHandlers (Buttons)
        /// <summary>
        /// Creates a measurement for the current location and, once the dialog returns OK, checks
        /// the range before saving.
        /// </summary>
        private void buttonNew_Click(object sender, EventArgs e)
        {
            try
            {
                DateTimeData data = new DateTimeData(m_locationId, false);
                // A new reading is tagged with the unit the user is viewing, matching the value
                // they type.
                data.UnitID = ApplicationUnitController.GetInstance().CurrentApplicationUnits.VolumePerTime.UnitID;
                if (ShowFormFlowMeasurement(data) == DialogResult.OK)
                {
                    // Only 0 up to just under 1,000,000 in the user's unit is accepted: 0 and
                    // 999999.9 pass, 1000000 and -0.1 are rejected. A rejected entry is dropped,
                    // not saved.
                    if (data.Value >= MAX || data.Value < MIN)
                    {
                        MessageBox.Show(AppStrings.appMsgMaximumOrMinimumNumberSizeReached, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // Saved only after the range check passes; any exception from the
                        // controller goes to the catch below.
                        m_flowMeasurementController.AddFlowMeasurements(data);
                        // Reloading rebuilds and reconverts the whole table, so the new row shows
                        // in the current unit.
                        PopulateDataGridWithFlowMeasurements(m_projectId, m_locationId, m_locationName);
                    }
                }
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            return;

        }

        /// <summary>
        /// Picks a single file and passes its path to the import form; unlike the other handlers,
        /// it has no catch and does not reload the grid afterwards.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Multiselect = false;
            openFileDialog.InitialDirectory = Settings.Default.importCsvFileFolder;
            // An empty saved folder falls back to the project folder.
            if ((!openFileDialog.CheckPathExists) || (openFileDialog.InitialDirectory == ""))
            {
                openFileDialog.InitialDirectory = Utility.GetFolder("ProjectFolder");
            }
            openFileDialog.Title = AppStrings.appImportManualMeasurementsTitle;
            openFileDialog.Filter = "txt files (*.txt)|*.txt|csv files (*.csv)|*.csv";
            // FilterIndex counts from 1, so 2 preselects the csv filter.
            openFileDialog.FilterIndex = 2;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The import form is disposed as soon as its modal dialog closes.
                using (FormImportManualMeasurement importManualMeasurement = new FormImportManualMeasurement(openFileDialog.FileName))
                {
                    importManualMeasurement.ShowDialog();
                }
            }


            return;
        }

        /// <summary>
        /// Builds the edit object from the selected row's cells instead of querying the controller
        /// again.
        /// </summary>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridView.CurrentRow != null)
                {
                    DateTimeData data = new DateTimeData(m_locationId, false);
                    // The id is the key the controller uses to find the row to update.
                    data.DataID = Convert.ToInt32(dataGridView.CurrentRow.Cells["data_id"].Value.ToString());
                    // The date goes through its string form, so parsing depends on the current
                    // culture matching the cell text.
                    data.DateTime = Convert.ToDateTime(dataGridView.CurrentRow.Cells["date_time"].Value.ToString());

                    // The measurement is in the app-unit (seleceted by the user). 

                    data.Value = Convert.ToDecimal(dataGridView.CurrentRow.Cells["value"].Value.ToString());
                    // Cancel leaves the stored measurement untouched and skips the reload.
                    if (ShowFormFlowMeasurement(data) == DialogResult.OK)
                    {
                        // Same half-open range as a new reading. The check runs on the value as
                        // entered, in the application unit.
                        if (data.Value >= MAX || data.Value < MIN)
                        {
                            MessageBox.Show(AppStrings.appMsgMaximumOrMinimumNumberSizeReached, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            // The value sent is the one the user entered, in the application unit.
                            m_flowMeasurementController.UpdateFlowMeasurements(data);
                            PopulateDataGridWithFlowMeasurements(m_projectId, m_locationId, m_locationName);
                        }
                    }
                }
                else
                {
                    MessageBox.Show(AppStrings.appMsgRemindUserToSelectDischarge, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            return;
        }

        /// <summary>
        /// The dialog edits data in place, so callers read data.Value after OK. The form is
        /// disposed once it closes.
        /// </summary>
        public DialogResult ShowFormFlowMeasurement(DateTimeData data)
        {
            using (FormDateTimeData form = new FormDateTimeData(data))
            {
                form.Text = AppStrings.appTreeNodeFlowMeasurement;
                return form.ShowDialog();
            }
        }

        /// <summary>
        /// Deletes the selected measurement after a Yes/No confirmation, then reloads the grid.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected, delete does nothing and shows no reminder, unlike edit.
                if (dataGridView.CurrentCell != null)
                {
                    // Any answer other than Yes leaves the data and the grid unchanged.
                    if (MessageBox.Show(AppStrings.appMsgDeleteItem, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The id comes from the hidden column bound to flow_measurement_id.
                        int dataID = Convert.ToInt32(dataGridView.CurrentRow.Cells["data_id"].Value.ToString());
                        // An exception here skips the reload, so the deleted row may still be
                        // shown until the next populate.
                        m_flowMeasurementController.DeleteFlowMeasurements(dataID);
                        PopulateDataGridWithFlowMeasurements(m_projectId, m_locationId, m_locationName);
                    }
                }
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            return;

        }

        /// <summary>
        /// The grid is passed on as sender; the edit handler ignores sender and reads the current
        /// row.
        /// </summary>
        private void dataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the header row, so double-clicking a header does not open edit.
            if (e.RowIndex > -1)
                buttonEdit_Click(sender, e);
        }
        #endregion

        #region Designer code
        /// <summary>
        /// The component container holds the tooltip; child controls are disposed by the base
        /// class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid read-only, with full-row single selection and no user add or delete, so
        /// changes are made only through the buttons. Text, layout and column visibility come from
        /// the resource file. The four columns get the names the populate method looks them up by.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UserControlFlowMeasurement));
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            panelButtons = new Panel();
            buttonImport = new Button();
            buttonEdit = new Button();
            buttonDelete = new Button();
            buttonNew = new Button();
            dataGridView = new DataGridView();
            date_time = new DataGridViewTextBoxColumn();
            Value = new DataGridViewTextBoxColumn();
            unit_id = new DataGridViewTextBoxColumn();
            data_id = new DataGridViewTextBoxColumn();
            toolTip1 = new ToolTip(components);
            panelButtons.SuspendLayout();
            ((ISupportInitialize)dataGridView).BeginInit();
            this.SuspendLayout();
            // 
            // panelButtons
            // 
            panelButtons.AccessibleDescription = null;
            panelButtons.AccessibleName = null;
            resources.ApplyResources(panelButtons, "panelButtons");
            panelButtons.BackgroundImage = null;
            panelButtons.Controls.Add(buttonImport);
            panelButtons.Controls.Add(buttonEdit);
            panelButtons.Controls.Add(buttonDelete);
            panelButtons.Controls.Add(buttonNew);
            panelButtons.Font = null;
            panelButtons.Name = "panelButtons";
            toolTip1.SetToolTip(panelButtons, resources.GetString("panelButtons.ToolTip"));
            // 
            // buttonImport
            // 
            buttonImport.AccessibleDescription = null;
            buttonImport.AccessibleName = null;
            resources.ApplyResources(buttonImport, "buttonImport");
            buttonImport.BackgroundImage = null;
            buttonImport.Font = null;
            buttonImport.Name = "buttonImport";
            toolTip1.SetToolTip(buttonImport, resources.GetString("buttonImport.ToolTip"));
            buttonImport.UseVisualStyleBackColor = true;
            buttonImport.Click += new EventHandler(buttonImport_Click);
            // 
            // buttonEdit
            // 
            buttonEdit.AccessibleDescription = null;
            buttonEdit.AccessibleName = null;
            resources.ApplyResources(buttonEdit, "buttonEdit");
            buttonEdit.BackgroundImage = null;
            buttonEdit.Font = null;
            buttonEdit.Name = "buttonEdit";
            toolTip1.SetToolTip(buttonEdit, resources.GetString("buttonEdit.ToolTip"));
            buttonEdit.UseVisualStyleBackColor = true;
            buttonEdit.Click += new EventHandler(buttonEdit_Click);
            // 
            // buttonDelete
            // 
            buttonDelete.AccessibleDescription = null;
            buttonDelete.AccessibleName = null;
            resources.ApplyResources(buttonDelete, "buttonDelete");
            buttonDelete.BackgroundImage = null;
            buttonDelete.Font = null;
            buttonDelete.Name = "buttonDelete";
            toolTip1.SetToolTip(buttonDelete, resources.GetString("buttonDelete.ToolTip"));
            buttonDelete.UseVisualStyleBackColor = true;
            buttonDelete.Click += new EventHandler(buttonDelete_Click);
            // 
            // buttonNew
            // 
            buttonNew.AccessibleDescription = null;
            buttonNew.AccessibleName = null;
            resources.ApplyResources(buttonNew, "buttonNew");
            buttonNew.BackgroundImage = null;
            buttonNew.Font = null;
            buttonNew.Name = "buttonNew";
            toolTip1.SetToolTip(buttonNew, resources.GetString("buttonNew.ToolTip"));
            buttonNew.UseVisualStyleBackColor = true;
            buttonNew.Click += new EventHandler(buttonNew_Click);
            // 
            // dataGridView
            // 
            dataGridView.AccessibleDescription = null;
            dataGridView.AccessibleName = null;
            dataGridView.AllowUserToAddRows = false;
            dataGridView.AllowUserToDeleteRows = false;
            resources.ApplyResources(dataGridView, "dataGridView");
            dataGridView.BackgroundColor = SystemColors.Window;
            dataGridView.BackgroundImage = null;
            dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView.Columns.AddRange(new DataGridViewColumn[] { date_time, Value, unit_id, data_id });
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = SystemColors.Window;
            cellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            cellStyle.ForeColor = SystemColors.ControlText;
            cellStyle.Format = "G";
            cellStyle.NullValue = null;
            cellStyle.SelectionBackColor = SystemColors.Highlight;
            cellStyle.SelectionForeColor = SystemColors.HighlightText;
            cellStyle.WrapMode = DataGridViewTriState.False;
            dataGridView.DefaultCellStyle = cellStyle;
            dataGridView.Font = null;
            dataGridView.MultiSelect = false;
            dataGridView.Name = "dataGridView";
            dataGridView.ReadOnly = true;
            dataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridView.RowTemplate.ReadOnly = true;
            dataGridView.RowTemplate.Resizable = DataGridViewTriState.False;
            dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            toolTip1.SetToolTip(dataGridView, resources.GetString("dataGridView.ToolTip"));
            dataGridView.CellDoubleClick += new DataGridViewCellEventHandler(dataGridView_CellDoubleClick);
            // 
            // date_time
            // 
            date_time.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(date_time, "date_time");
            date_time.Name = "date_time";
            date_time.ReadOnly = true;
            // 
            // Value
            // 
            Value.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(Value, "Value");
            Value.Name = "Value";
            Value.ReadOnly = true;
            // 
            // unit_id
            // 
            resources.ApplyResources(unit_id, "unit_id");
            unit_id.Name = "unit_id";
            unit_id.ReadOnly = true;
            // 
            // data_id
            // 
            resources.ApplyResources(data_id, "data_id");
            data_id.Name = "data_id";
            data_id.ReadOnly = true;
            // 
            // UserControlFlowMeasurement
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(dataGridView);
            this.Controls.Add(panelButtons);
            this.Font = null;
            this.Name = "UserControlFlowMeasurement";
            toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            panelButtons.ResumeLayout(false);
            ((ISupportInitialize)dataGridView).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

    }
}
