/*
 * Offers a choice of logger part numbers with their ranges and writes the chosen one into the
 * shared IncompleteDataController. On Load the form takes the controller singleton and reads
 * logger-type rows from it. It drops rows whose type id is not in the controller's filter and
 * regroups the rest into BindTable, one grid row per part number and range. Select copies the
 * chosen row's ids and non-empty ranges into the controller's current request data, while Cancel
 * or a load failure sets CloseDirectly instead. Load must run first, because it assigns the
 * controller and the tables the other methods use.
 */
using DiverOffice.BL;
using NLog;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DiverOffice.Gui
{
    /// <summary>
    /// Dialog that lists candidate logger part numbers with their ranges and writes the chosen one
    /// back to IncompleteDataController.
    /// </summary>
    public class FormAskForUser : Form
    {
        /// <summary>
        /// Written to only by the Load handler's catch, after the form has been closed.
        /// </summary>
        private static readonly NLog.Logger nLogger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Owns toolTip1, which is created with this container, and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private Panel panel1;
        private Button buttonSelect;
        private Button buttonHelp;
        private Button buttonCancel;
        /// <summary>
        /// Bound to BindTable. It is read-only with single selection, so CurrentRow is the one row
        /// the user picked.
        /// </summary>
        private DataGridView dataGridViewDiverTypeRange;
        private Label labelPressureRange;
        private Label labelPressureRangeValue;
        private Label labelPressureRangeUnit;
        private Label labelConductivityRange;
        private Label labelConductivityRangeValue;
        private Label labelConductivityRangeUnit;
        private ToolTip toolTip1;
        private Label labelLocation;
        private Label labelLocationValue;

        /// <summary>
        /// Grid data source built by ReConstuctTable, with one row per part number plus extra rows
        /// for further conductivity ranges. GetUserSelection reads the chosen values back from
        /// here.
        /// </summary>
        public DataTable BindTable
        {
            get;
            set;
        }

        public DataTable ConductivityRangeTable
        {
            get;
            set;
        }

        /// <summary>
        /// Raw logger-type rows fetched from the controller. FilterTypeIdTable trims them in place
        /// before they are regrouped.
        /// </summary>
        public DataTable DataTable
        {
            get;
            set;
        }

        /// <summary>
        /// Replaced by IncompleteDataController.GetInstance() on every Load, so a value assigned
        /// before the form is shown does not survive.
        /// </summary>
        public IncompleteDataController IncompleteDataController
        {
            get;
            set;
        }

        public DataTable PressureRangeTable
        {
            get;
            set;
        }

        public FormAskForUser()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wired to buttonCancel and also called directly from the Load handler's catch.
        /// </summary>
        private void ButtonClose_Click(object sender, EventArgs e)
        {
            // Cancel sets CloseDirectly. ButtonSelect_Click closes without setting it.
            IncompleteDataController.CloseDirectly = true;
            Close();
        }

        private void ButtonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.48.html");
            }
            catch (Exception exception)
            {
                // A missing help file is reported to the user instead of propagating.
                ResourceManagerWrapper.ShowBLCustomError(AppStrings.appMsgHelpFileNotFound, exception);
            }
        }

        private void ButtonSelect_Click(object sender, EventArgs e)
        {
            bool proceed;
            proceed = true;
            // With no current row, for example an empty grid, the click does nothing and the form
            // stays open.
            if (dataGridViewDiverTypeRange.CurrentRow == null)
            {
                return;
            }
            // Choosing the first row needs an explicit Yes. The question defaults to No, and
            // answering No keeps the form open. Any other row is accepted without asking.
            if ((dataGridViewDiverTypeRange.CurrentRow.Index != 0 ? false : MessageBox.Show(AppStrings.appDiverInformationSelection, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No))
            {
                proceed = false;
            }
            if (proceed)
            {
                GetUserSelection();
                Close();
            }
        }

        /// <summary>
        /// Removes, in place, every row whose logger_type_id is not among the controller's
        /// TypeIdFilter entries. Example: with filter entries 4 and 7, rows with type ids 4, 5 and
        /// 7 shrink to those with 4 and 7.
        /// </summary>
        private void FilterTypeIdTable(DataTable dtable)
        {
            int filterCount;
            int rowCount;
            int typeId;
            int filterTypeId;
            try
            {
                filterCount = IncompleteDataController.TypeIdFilter.Count;
                // An empty TypeIdFilter leaves the table unfiltered. A parse failure is swallowed
                // by the empty catch, and rows already removed stay removed.
                if (filterCount > 0)
                {
                    rowCount = dtable.Rows.Count;
                    if (rowCount > 0)
                    {
                        for (int j = 0; j < rowCount; j++)
                        {
                            typeId = int.Parse(dtable.Rows[j]["logger_type_id"].ToString());
                            bool found = false;
                            for (int k = 0; k < filterCount; k++)
                            {
                                // Filter entries are compared through their string form, so an
                                // entry only has to print as an integer, for example a boxed int
                                // or the string "7".
                                filterTypeId = int.Parse(IncompleteDataController.TypeIdFilter[k].ToString());
                                if (typeId == filterTypeId)
                                {
                                    found = true;
                                }
                            }
                            if (!found)
                            {
                                dtable.Rows.RemoveAt(j);
                                rowCount--;
                                // Removing row j shifts the next row into slot j. Both the index
                                // and the bound step back so that slot is checked again.
                                j--;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void FormAskForUser_Load(object sender, EventArgs e)
        {
            try
            {
                // Tables are recreated on each load so that no rows survive from an earlier
                // showing.
                DataTable = new DataTable();
                BindTable = new DataTable();
                PressureRangeTable = new DataTable();
                ConductivityRangeTable = new DataTable();
                // Every later step reads this shared controller instance, so it is assigned before
                // any population happens.
                IncompleteDataController = IncompleteDataController.GetInstance();
                // With no requested types there is nothing to ask, so the form closes during Load.
                if (this.IncompleteDataController.RequestTypeArray.Count > 0)
                {
                    // PopulateForm reports its own errors and returns normally, so ShowOldRange
                    // still runs after a failed population.
                    PopulateForm();
                    ShowOldRange();
                }
                else
                {
                    Close();
                }
            }
            catch (Exception exception)
            {
                // Any failure while loading closes the form through the cancel path, setting
                // CloseDirectly, before the error is logged.
                ButtonClose_Click(sender, e);
                nLogger.Error(exception);
            }
        }

        /// <summary>
        /// Collects distinct divertypepartno_id values in first-seen order. Example: ids 5, 5, 7, 5
        /// give [5, 7]. An empty cell makes the conversion throw, and the exception propagates to
        /// the caller.
        /// </summary>
        private ArrayList GetDistinctDiverTypePartNoId(DataTable dTable)
        {
            int rowCount;
            ArrayList aLOfData;
            int partNoId;
            rowCount = dTable.Rows.Count;
            aLOfData = new ArrayList();
            for (int i = 0; i < rowCount; i++)
            {
                partNoId = Convert.ToInt32(dTable.Rows[i]["divertypepartno_id"].ToString());
                if (!IsItInArray(aLOfData, partNoId))
                {
                    aLOfData.Add(partNoId);
                }
            }
            return aLOfData;
        }

        /// <summary>
        /// Writes the current grid row's choice into the controller. It runs just before the form
        /// closes through Select.
        /// </summary>
        private void GetUserSelection()
        {
            int index;
            string pressureRange;
            string pressureUnit;
            double pressure;
            string conductivityRange;
            string conductivityUnit;
            double conductivity;
            // The data row bound to the current grid row is looked up in BindTable, so the grid's
            // display order does not matter.
            index = BindTable.Rows.IndexOf(((DataRowView)dataGridViewDiverTypeRange.CurrentRow.DataBoundItem).Row);
            if (index >= 0)
            {
                // Extra rows carry their main row's part number id and type id, so rows of one
                // part number differ only in the ranges written below.
                this.IncompleteDataController.DiverTypePartNo_Id = Convert.ToInt32(this.BindTable.Rows[index]["DiverTypePartNoId"].ToString());
                this.IncompleteDataController.CurrentRequestData.TypeId = Convert.ToInt32(this.BindTable.Rows[index]["DiverTypeId"].ToString());
                pressureRange = this.BindTable.Rows[index]["PressureRange"].ToString();
                pressureUnit = this.BindTable.Rows[index]["PressureRangeUnit"].ToString();
                // A DBNull cell becomes an empty string here. A part number without a pressure
                // range therefore keeps the earlier pressure and unit.
                if (!pressureRange.Trim().Equals(string.Empty))
                {
                    pressure = Convert.ToDouble(pressureRange);
                    this.IncompleteDataController.CurrentRequestData.Pressure = pressure;
                    this.IncompleteDataController.CurrentRequestData.PressureUnit = pressureUnit;
                }
                conductivityRange = this.BindTable.Rows[index]["ConductivityRange"].ToString();
                conductivityUnit = this.BindTable.Rows[index]["ConductivityRangeUnit"].ToString();
                // Same rule as for pressure: an empty conductivity range keeps the earlier value
                // and unit.
                if (!conductivityRange.Trim().Equals(string.Empty))
                {
                    conductivity = Convert.ToDouble(conductivityRange);
                    this.IncompleteDataController.CurrentRequestData.Conductivity = conductivity;
                    this.IncompleteDataController.CurrentRequestData.ConductivityUnit = conductivityUnit;
                }
            }
        }

        /// <summary>
        /// Linear membership test used by GetDistinctDiverTypePartNoId, which makes collecting
        /// distinct ids quadratic in the row count.
        /// </summary>
        private bool IsItInArray(ArrayList aLOfData, int value)
        {
            bool found = false;
            int count = aLOfData.Count;
            for (int index = 0; index < count; index++)
            {
                // Entries must be boxed ints, or the cast throws. The scan does not stop at the
                // first match.
                if ((int)(aLOfData[index]) == value)
                {
                    found = true;
                }
            }
            return found;
        }

        /// <summary>
        /// Any exception from building the grid is shown to the user and swallowed. In that case
        /// the location label is not set either.
        /// </summary>
        private void PopulateForm()
        {
            try
            {
                int count = this.IncompleteDataController.RequestTypeArray.Count;
                PopulateForTypeIdForm();
                labelLocationValue.Text = IncompleteDataController.Location;
            }
            catch (Exception exception)
            {
                ResourceManagerWrapper.ShowCommonError(exception.Message, exception);
            }
        }

        /// <summary>
        /// Fetches, filters, regroups and binds the logger types, then sets the grid's captions.
        /// </summary>
        private void PopulateForTypeIdForm()
        {
            // A non-negative TypeId narrows the list to that type. A negative one lists all logger
            // types.
            DataTable = (IncompleteDataController.CurrentRequestData.TypeId >= 0 ? IncompleteDataController.GetAllLoggerTypes(IncompleteDataController.CurrentRequestData.TypeId) : IncompleteDataController.GetAllLoggerTypes());
            FilterTypeIdTable(DataTable);
            BindTable.Clear();
            // ReConstuctTable returns a new table, and BindTable is pointed at it, so the cleared
            // old table is no longer bound.
            BindTable = ReConstuctTable(DataTable);
            // Resetting to null before rebinding makes the grid build its columns afresh from
            // BindTable.
            dataGridViewDiverTypeRange.DataSource = null;
            dataGridViewDiverTypeRange.DataSource = BindTable;
            dataGridViewDiverTypeRange.Refresh();
            // Columns 6 and 7 are DiverTypeId and DiverTypePartNoId, by position in
            // ReConstuctTable's column list. They stay in the table for GetUserSelection but are
            // hidden.
            dataGridViewDiverTypeRange.Columns[6].Visible = false;
            dataGridViewDiverTypeRange.Columns[7].Visible = false;
            // Assumes grid column i is BindTable column i. This holds while the grid's only
            // columns are those generated from the table, in table order.
            for (int i = 0; i < dataGridViewDiverTypeRange.Columns.Count; i++)
            {
                dataGridViewDiverTypeRange.Columns[i].HeaderText = BindTable.Columns[i].Caption;
            }
        }

        /// <summary>
        /// Builds an eight-column table of part number, type name, pressure range and unit,
        /// conductivity range and unit, and the two hidden ids. It then fills one row per distinct
        /// part number from the matching source rows. Columns a part number has no data for stay
        /// DBNull.
        /// </summary>
        private DataTable ReConstuctTable(DataTable dTable)
        {
            string[,] columnDefinitions;
            string[] columnCaptions;
            int columnCount;
            ArrayList distinctDiverTypePartNoId;
            int partNoCount;
            int partNoId;
            DataRow[] matchingRows;
            int matchCount;
            bool hasExtraRanges;
            int conductivityCount;
            ArrayList extraConductivityRanges;
            int parameterTypeId;
            DataTable dataTable = new DataTable();
            // Each pair gives a column name and the type name that Type.GetType resolves. The
            // order here fixes the column positions hidden in PopulateForTypeIdForm.
            columnDefinitions = new string[,] { { "PartNo", "System.String" }, { "DiverTypeName", "System.String" }, { "PressureRange", "System.Double" }, { "PressureRangeUnit", "System.String" }, { "ConductivityRange", "System.Double" }, { "ConductivityRangeUnit", "System.String" }, { "DiverTypeId", "System.Int32" }, { "DiverTypePartNoId", "System.Int32" } };
            columnCaptions = new string[] { 
                AppStrings.appUnknownDiverSettingsPartNo, 
                AppStrings.appUnknownDiverSettingsDiverTypeName, 
                AppStrings.appUnknownDiverSettingsPressureRange, 
                AppStrings.appUnknownDiverSettingsPressureRangeUnit, 
                AppStrings.appUnknownDiverSettingsConductivityRange, 
                AppStrings.appUnknownDiverSettingsConductivityRangeUnit, 
                "DiverTypeId", "DiverTypePartNoId"
             };
            // Length of a two-dimensional array counts every cell, so 16 strings give 8 columns.
            columnCount = columnDefinitions.Length / 2;
            for (int j = 0; j < columnCount; j++)
            {
                DataColumn dataColumn = new DataColumn(columnDefinitions[j, 0], Type.GetType(columnDefinitions[j, 1]));
                dataColumn.Caption = columnCaptions[j];
                dataTable.Columns.Add(dataColumn);
            }
            // Part numbers keep first-seen order, so the grid follows the order of the source
            // table.
            distinctDiverTypePartNoId = GetDistinctDiverTypePartNoId(dTable);
            partNoCount = distinctDiverTypePartNoId.Count;
            try
            {
                for (int k = 0; k < partNoCount; k++)
                {
                    // The cast holds because GetDistinctDiverTypePartNoId stores boxed ints only.
                    partNoId = (int)(distinctDiverTypePartNoId[k]);
                    // Builds a Select expression such as "divertypepartno_id=12".
                    string filter = string.Concat("divertypepartno_id=", partNoId.ToString());
                    matchingRows = dTable.Select(filter);
                    // The row is filled while detached and added only after all of its matching
                    // source rows have been read.
                    DataRow row = dataTable.NewRow();
                    row["DiverTypePartNoId"] = partNoId;
                    matchCount = matchingRows.Length;
                    hasExtraRanges = false;
                    // A part number with three or more source rows gets one extra grid row for
                    // each further conductivity range. Example: pressure 10, conductivity 30 and
                    // conductivity 80 give grid rows (10, 30) and (10, 80). With only two source
                    // rows, a second conductivity range is dropped.
                    if (matchCount >= 3)
                    {
                        hasExtraRanges = true;
                    }
                    conductivityCount = 0;
                    // Holds the second and later conductivity ranges of this part number, in the
                    // order they appear.
                    extraConductivityRanges = new ArrayList();
                    for (int l = 0; l < matchCount; l++)
                    {
                        // Part number, name and type id are overwritten on every match, so the
                        // last matching row supplies them.
                        row["PartNo"] = matchingRows[l]["part_no"].ToString();
                        row["DiverTypeName"] = matchingRows[l]["logger_type_name"].ToString();
                        parameterTypeId = Convert.ToInt32(matchingRows[l]["parameter_type_id"].ToString());
                        // parameter_type_id 1 marks a pressure range and 3 a conductivity range.
                        // Other ids only contribute part number, name and type id.
                        if (parameterTypeId == (int)ParameterType.DiverPressure)
                        {
                            // With more than one pressure row for a part number, the last one
                            // wins.
                            row["PressureRange"] = Convert.ToDouble(matchingRows[l]["range"].ToString());
                            row["PressureRangeUnit"] = matchingRows[l]["parameter_unit"].ToString();
                        }
                        if (parameterTypeId == (int)ParameterType.Conductivity)
                        {
                            conductivityCount++;
                            // Only the first conductivity range goes into the main row. Later ones
                            // are queued for the extra rows built after the main row is added.
                            if (conductivityCount < 2)
                            {
                                row["ConductivityRange"] = Convert.ToDouble(matchingRows[l]["range"].ToString());
                                row["ConductivityRangeUnit"] = matchingRows[l]["parameter_unit"].ToString();
                            }
                            else
                            {
                                Convert.ToDouble(matchingRows[l]["range"].ToString());
                                extraConductivityRanges.Add(Convert.ToDouble(matchingRows[l]["range"].ToString()));
                            }
                        }
                        // A string is stored into an Int32 column, and the DataRow converts it on
                        // assignment.
                        row["DiverTypeId"] = matchingRows[l]["logger_type_id"].ToString();
                    }
                    // The main row is added before its extra rows, so each part number's rows sit
                    // together in the grid.
                    dataTable.Rows.Add(row);
                    if (hasExtraRanges)
                    {
                        // Each extra row copies pressure, pressure unit, names and ids from the
                        // main row, and only the conductivity value changes. All extra rows reuse
                        // the unit of the first conductivity range.
                        for (int i = 0; i < extraConductivityRanges.Count; i++)
                        {
                            DataRow extraRow = dataTable.NewRow();
                            extraRow["DiverTypePartNoId"] = partNoId;
                            extraRow["PartNo"] = row["PartNo"].ToString();
                            extraRow["DiverTypeName"] = row["DiverTypeName"].ToString();
                            // If the main row has no pressure range, its cell prints as an empty
                            // string and the conversion throws. The catch below then reports the
                            // error, and the part numbers already added are returned.
                            extraRow["PressureRange"] = Convert.ToDouble(row["PressureRange"].ToString());
                            extraRow["PressureRangeUnit"] = row["PressureRangeUnit"].ToString();
                            double conductivityRange = (double)(extraConductivityRanges[i]);
                            extraRow["ConductivityRange"] = conductivityRange;
                            extraRow["ConductivityRangeUnit"] = row["ConductivityRangeUnit"].ToString();
                            extraRow["DiverTypeId"] = row["DiverTypeId"].ToString();
                            dataTable.Rows.Add(extraRow);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // An exception ends the loop early. The table returned still holds every row added
                // up to that point.
                ResourceManagerWrapper.ShowCommonError(exception.Message, exception);
            }
            return dataTable;
        }

        /// <summary>
        /// Shows the pressure and conductivity ranges already held in the controller's current
        /// request data.
        /// </summary>
        private void ShowOldRange()
        {
            // All range labels start hidden. Only those for request types the controller reports
            // as given are shown.
            labelConductivityRange.Visible = false;
            labelConductivityRangeUnit.Visible = false;
            labelConductivityRangeValue.Visible = false;
            labelPressureRange.Visible = false;
            labelPressureRangeUnit.Visible = false;
            labelPressureRangeValue.Visible = false;
            if (IncompleteDataController.IsRequestTypeGiven(RequestType.PressureRange))
            {
                // A pressure of zero or less leaves the value label's text as it was, while the
                // caption and unit are still shown.
                if (IncompleteDataController.CurrentRequestData.Pressure > 0)
                {
                    labelPressureRangeValue.Text = IncompleteDataController.CurrentRequestData.Pressure.ToString();
                }
                // The unit text is replaced even when the value label keeps its previous text.
                labelPressureRangeUnit.Text = IncompleteDataController.CurrentRequestData.PressureUnit;
                labelPressureRange.Visible = true;
                labelPressureRangeUnit.Visible = true;
                labelPressureRangeValue.Visible = true;
            }
            if (IncompleteDataController.IsRequestTypeGiven(RequestType.ConductivityRange))
            {
                if (IncompleteDataController.CurrentRequestData.Conductivity > 0)
                {
                    labelConductivityRangeValue.Text = IncompleteDataController.CurrentRequestData.Conductivity.ToString();
                }
                labelConductivityRangeUnit.Text = IncompleteDataController.CurrentRequestData.ConductivityUnit;
                labelConductivityRange.Visible = true;
                labelConductivityRangeUnit.Visible = true;
                labelConductivityRangeValue.Visible = true;
            }
        }

        /// <summary>
        /// Disposes the components container, and with it toolTip1, only on an explicit dispose.
        /// Base disposal of the controls follows.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and applies their layout, text and tooltips from the form's
        /// resources. It also wires the three button handlers and the Load handler. The grid is set
        /// read-only with single selection and no row adding, deleting or resizing.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormAskForUser));
            DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            dataGridViewDiverTypeRange = new DataGridView();
            panel1 = new Panel();
            buttonCancel = new Button();
            buttonSelect = new Button();
            buttonHelp = new Button();
            labelPressureRange = new Label();
            labelPressureRangeValue = new Label();
            labelPressureRangeUnit = new Label();
            labelConductivityRange = new Label();
            labelConductivityRangeValue = new Label();
            labelConductivityRangeUnit = new Label();
            toolTip1 = new ToolTip(components);
            labelLocation = new Label();
            labelLocationValue = new Label();
            ((ISupportInitialize)dataGridViewDiverTypeRange).BeginInit();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // dataGridViewDiverTypeRange
            // 
            resources.ApplyResources(dataGridViewDiverTypeRange, "dataGridViewDiverTypeRange");
            dataGridViewDiverTypeRange.AllowUserToAddRows = false;
            dataGridViewDiverTypeRange.AllowUserToDeleteRows = false;
            dataGridViewDiverTypeRange.AllowUserToResizeRows = false;
            headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = SystemColors.Control;
            headerCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            headerCellStyle.ForeColor = SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = SystemColors.HighlightText;
            headerCellStyle.WrapMode = DataGridViewTriState.True;
            dataGridViewDiverTypeRange.ColumnHeadersDefaultCellStyle = headerCellStyle;
            dataGridViewDiverTypeRange.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = SystemColors.Window;
            defaultCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            dataGridViewDiverTypeRange.DefaultCellStyle = defaultCellStyle;
            dataGridViewDiverTypeRange.MultiSelect = false;
            dataGridViewDiverTypeRange.Name = "dataGridViewDiverTypeRange";
            dataGridViewDiverTypeRange.ReadOnly = true;
            toolTip1.SetToolTip(dataGridViewDiverTypeRange, resources.GetString("dataGridViewDiverTypeRange.ToolTip"));
            // 
            // panel1
            // 
            resources.ApplyResources(panel1, "panel1");
            panel1.Controls.Add(buttonCancel);
            panel1.Controls.Add(buttonSelect);
            panel1.Controls.Add(buttonHelp);
            panel1.Name = "panel1";
            toolTip1.SetToolTip(panel1, resources.GetString("panel1.ToolTip"));
            // 
            // buttonCancel
            // 
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.Name = "buttonCancel";
            toolTip1.SetToolTip(buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new EventHandler(ButtonClose_Click);
            // 
            // buttonSelect
            // 
            resources.ApplyResources(buttonSelect, "buttonSelect");
            buttonSelect.Name = "buttonSelect";
            toolTip1.SetToolTip(buttonSelect, resources.GetString("buttonSelect.ToolTip"));
            buttonSelect.UseVisualStyleBackColor = true;
            buttonSelect.Click += new EventHandler(ButtonSelect_Click);
            // 
            // buttonHelp
            // 
            resources.ApplyResources(buttonHelp, "buttonHelp");
            buttonHelp.Name = "buttonHelp";
            toolTip1.SetToolTip(buttonHelp, resources.GetString("buttonHelp.ToolTip"));
            buttonHelp.UseVisualStyleBackColor = true;
            buttonHelp.Click += new EventHandler(ButtonHelp_Click);
            // 
            // labelPressureRange
            // 
            resources.ApplyResources(labelPressureRange, "labelPressureRange");
            labelPressureRange.Name = "labelPressureRange";
            toolTip1.SetToolTip(labelPressureRange, resources.GetString("labelPressureRange.ToolTip"));
            // 
            // labelPressureRangeValue
            // 
            resources.ApplyResources(labelPressureRangeValue, "labelPressureRangeValue");
            labelPressureRangeValue.Name = "labelPressureRangeValue";
            toolTip1.SetToolTip(labelPressureRangeValue, resources.GetString("labelPressureRangeValue.ToolTip"));
            // 
            // labelPressureRangeUnit
            // 
            resources.ApplyResources(labelPressureRangeUnit, "labelPressureRangeUnit");
            labelPressureRangeUnit.Name = "labelPressureRangeUnit";
            toolTip1.SetToolTip(labelPressureRangeUnit, resources.GetString("labelPressureRangeUnit.ToolTip"));
            // 
            // labelConductivityRange
            // 
            resources.ApplyResources(labelConductivityRange, "labelConductivityRange");
            labelConductivityRange.Name = "labelConductivityRange";
            toolTip1.SetToolTip(labelConductivityRange, resources.GetString("labelConductivityRange.ToolTip"));
            // 
            // labelConductivityRangeValue
            // 
            resources.ApplyResources(labelConductivityRangeValue, "labelConductivityRangeValue");
            labelConductivityRangeValue.Name = "labelConductivityRangeValue";
            toolTip1.SetToolTip(labelConductivityRangeValue, resources.GetString("labelConductivityRangeValue.ToolTip"));
            // 
            // labelConductivityRangeUnit
            // 
            resources.ApplyResources(labelConductivityRangeUnit, "labelConductivityRangeUnit");
            labelConductivityRangeUnit.Name = "labelConductivityRangeUnit";
            toolTip1.SetToolTip(labelConductivityRangeUnit, resources.GetString("labelConductivityRangeUnit.ToolTip"));
            // 
            // labelLocation
            // 
            resources.ApplyResources(labelLocation, "labelLocation");
            labelLocation.Name = "labelLocation";
            toolTip1.SetToolTip(labelLocation, resources.GetString("labelLocation.ToolTip"));
            // 
            // labelLocationValue
            // 
            resources.ApplyResources(labelLocationValue, "labelLocationValue");
            labelLocationValue.Name = "labelLocationValue";
            toolTip1.SetToolTip(labelLocationValue, resources.GetString("labelLocationValue.ToolTip"));
            // 
            // FormAskForUser
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(labelLocationValue);
            Controls.Add(labelLocation);
            Controls.Add(labelConductivityRangeUnit);
            Controls.Add(labelConductivityRangeValue);
            Controls.Add(labelConductivityRange);
            Controls.Add(labelPressureRangeUnit);
            Controls.Add(labelPressureRangeValue);
            Controls.Add(labelPressureRange);
            Controls.Add(dataGridViewDiverTypeRange);
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Name = "FormAskForUser";
            ShowIcon = false;
            ShowInTaskbar = false;
            toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            Load += new EventHandler(FormAskForUser_Load);
            ((ISupportInitialize)dataGridViewDiverTypeRange).EndInit();
            panel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
