/*
 * Filters stored data series by location type, compensation state, DiverHub suitability and a
 * start/end date and time, lists the matches in a checkable list, and runs barometric
 * compensation, export, delete or DiverHub upload on the checked rows. The filter criteria live in
 * m_dataFilter; the constructor fills it from application settings for the chosen ButtonClicked
 * mode, Load binds the check boxes and pickers to it, and SaveFilterSettings writes it back when
 * the form closes. SearchTimeSeries asks DataController for a DataTable, keeps it in
 * m_dataTableDataSeries, and PopulateListView turns each row into a list item whose sixth subitem
 * (index 5) holds the data series id that every action reads back. Handlers detach and reattach
 * one another's events around programmatic check changes so that one change does not set off a
 * chain of others.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using DiverOffice.BL;
using System.Windows.Forms;

namespace DiverOffice.Gui
{
    public partial class FormDataFilter : Form
    {
        #region Fields

        /// <summary>
        /// Holds every filter criterion; the UI controls are bound to it in Load, and it is the
        /// object passed to DataController.SearchDataSeries.
        /// </summary>
        private readonly DataFilter m_dataFilter;
        /// <summary>
        /// Chooses which group of stored settings (Data or Barometer) the constructor reads and
        /// SaveFilterSettings writes.
        /// </summary>
        private readonly ButtonClicked m_ButtonClicked; // Which button is it for Barometer or Data in main menu
        /// <summary>
        /// Remembered "select all" state; only UnselectAllTimeSeries updates it from the check box,
        /// so checking every row by hand does not change it.
        /// </summary>
        private bool m_CheckBoxAllDataSelected;
        private DataController m_dataController;
        /// <summary>
        /// Result of the last search; DeleteDataSeries removes deleted rows from it and repopulates
        /// the list from it without querying again.
        /// </summary>
        private DataTable m_dataTableDataSeries;

        /// <summary>
        /// True while DeleteDataSeries runs; FormDataFilter_FormClosing cancels closing while it is
        /// set.
        /// </summary>
        private bool m_deletingDataSeriesInProgress;
        /// <summary>
        /// Reflects only the most recent compensation dialog: a cancelled dialog after a successful
        /// one sets it back to false.
        /// </summary>
        private bool m_hasTimeSeriesCompensated;
        private bool m_hasTimeSeriesDeleted;
        /// <summary>
        /// Filled by CheckDataSeriesSuitableForUpload as (id, location) pairs and handed to the
        /// upload form together with the unsuitable list.
        /// </summary>
        private readonly List<Tuple<int, string>> m_dataSeriesSuitableForUpload;
        private readonly List<Tuple<int, string>> m_dataSeriesNotSuitableForUpload;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Reads the saved filter for the given mode before InitializeComponent; the values reach
        /// the controls only when Load adds the bindings.
        /// </summary>
        public FormDataFilter(ButtonClicked bClicked)
        {
            m_dataFilter = new DataFilter();
            m_dataSeriesSuitableForUpload = new List<Tuple<int, string>>();
            m_dataSeriesNotSuitableForUpload = new List<Tuple<int, string>>();
            m_ButtonClicked = bClicked;

            // Any other ButtonClicked value leaves the DataFilter defaults in place and the
            // select-all flag false.
            if (bClicked == ButtonClicked.Data)
            {
                m_dataFilter.BaroLocation = Properties.Settings.Default.dataFilterData_Baro;
                m_dataFilter.SuitableForHub = Properties.Settings.Default.dataFilterData_SuitableForHub;
                m_dataFilter.RegularLocation = Properties.Settings.Default.dataFilterData_Regular;
                m_dataFilter.Compensated = Properties.Settings.Default.dataFilterData_comp;
                m_dataFilter.UnCompensated = Properties.Settings.Default.dataFilterData_uncomp;
                m_dataFilter.PartlyCompensated = Properties.Settings.Default.dataFilterData_partly;
                m_CheckBoxAllDataSelected = Properties.Settings.Default.dataFilterData_SelectAll;
            }
            else if (bClicked == ButtonClicked.Barometer)
            {
                m_dataFilter.BaroLocation = Properties.Settings.Default.dataFilterBaro_Baro;
                m_dataFilter.SuitableForHub = Properties.Settings.Default.dataFilterBaro_SuitableForHub;
                m_dataFilter.RegularLocation = Properties.Settings.Default.dataFilterBaro_Regular;
                m_dataFilter.Compensated = Properties.Settings.Default.dataFilterBaro_comp;
                m_dataFilter.UnCompensated = Properties.Settings.Default.dataFilterBaro_uncomp;
                m_dataFilter.PartlyCompensated = Properties.Settings.Default.dataFilterBaro_partly;
                m_CheckBoxAllDataSelected = Properties.Settings.Default.dataFilterBaro_SelectAll;
            }

            // Must run before the next two calls, which touch the controls it creates.
            InitializeComponent();
            UploadToDiverHubSettings();
            ResizeToolStripButtons();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Shows the DiverHub upload button, its separator and the "suitable for hub" check box
        /// only when the license enables upload; a missing license counts as disabled.
        /// </summary>
        private void UploadToDiverHubSettings()
        {
            bool enableUploadToDiverHub = ApplicationController.License?.EnableDiverHubUpload ?? false;

            toolStripButtonUploadToHub.Visible = enableUploadToDiverHub;
            toolStripSeparator3.Visible = enableUploadToDiverHub;
            checkBoxSuitableForDiverHub.Visible = enableUploadToDiverHub;

            // With the check box hidden, the hub criterion is forced off, so a stored true value
            // is not used in the search and false is what SaveFilterSettings writes back.
            if(!enableUploadToDiverHub)
            {
                m_dataFilter.SuitableForHub = false;
            }
        }


        /// <summary>
        /// Set Alternating RowColors
        /// </summary>
        /// <param name="timeSeriesListView"> Listview control </param>
        public void SetAlternatingRowColors(ListView timeSeriesListView)
        {
            // Even display indexes are white and odd ones light cyan (index 0 white, 1 cyan, 2
            // white); Index follows the current sort order, so this runs again after each sort.
            foreach (ListViewItem item in timeSeriesListView.Items)
            {
                item.BackColor = item.Index % 2 == 0 ? System.Drawing.Color.White : System.Drawing.Color.LightCyan;
            }
        }

        /// <summary>
        /// Resets the date range to the filter's initial values and searches again; the three catch
        /// blocks route communication, database and other errors to their own message.
        /// </summary>
        private void ButtonCleanQuery_Click(object sender, EventArgs e)
        {
            try
            {
                m_dataFilter.InitialStartAndEndDateTime();
                // The picker values are copied over directly rather than waiting for the bindings
                // to pick up the new filter values.
                dateTimePickerDateStart.Value = m_dataFilter.StartDate;
                dateTimePickerTimeStart.Value = m_dataFilter.StartTime;
                dateTimePickerDateEnd.Value = m_dataFilter.EndDate;
                dateTimePickerTimeEnd.Value = m_dataFilter.EndTime;

                SearchTimeSeries();
            }
            catch (CommunicationException cex)
            {
                ResourceManagerWrapper.ShowCommunicationError(cex);
            }
            catch (DataBLException dbe)
            {
                ResourceManagerWrapper.ShowDBError(dbe.Message, dbe);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
        }

        /// <summary>
        /// FormDataFilter_FormClosing saves the settings again when Close runs.
        /// </summary>
        private void ButtonClose_Click(object sender, EventArgs e)
        {
            SaveFilterSettings();
            Close();
        }

        private void ButtonQuery_Click(object sender, EventArgs e)
        {
            try
            {
                SearchTimeSeries();
            }
            catch (CommunicationException cex)
            {
                ResourceManagerWrapper.ShowCommunicationError(cex);
            }
            catch (DataBLException dbe)
            {
                ResourceManagerWrapper.ShowDBError(dbe.Message, dbe);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
        }

        /// <summary>
        /// Keeps the rule that any compensation state implies a regular location. The
        /// regular-location handler is detached so the forced change does not run it, and the
        /// filter is set directly because a binding normally writes back only on validation, which
        /// a programmatic change does not trigger.
        /// </summary>
        private void CheckBoxboxCompensated_CheckedChanged(object sender, EventArgs e)
        {
            // if compensated is checked then check also regular location checkbox
            if (checkBoxboxCompensated.Checked && !checkBoxRegularLocation.Checked)
            {
                checkBoxRegularLocation.CheckedChanged -= CheckBoxRegularLocation_CheckedChanged;
                checkBoxRegularLocation.Checked = true;
                m_dataFilter.RegularLocation = true;
                checkBoxRegularLocation.CheckedChanged += CheckBoxRegularLocation_CheckedChanged;
            }
        }

        private void CheckBoxboxPartlyCompensated_CheckedChanged(object sender, EventArgs e)
        {
            // if partly compensated is checked then check also regular location checkbox
            if (checkBoxboxPartlyCompensated.Checked && !checkBoxRegularLocation.Checked)
            {
                checkBoxRegularLocation.CheckedChanged -= CheckBoxRegularLocation_CheckedChanged;
                checkBoxRegularLocation.Checked = true;
                m_dataFilter.RegularLocation = true;
                checkBoxRegularLocation.CheckedChanged += CheckBoxRegularLocation_CheckedChanged;
            }
        }

        private void CheckBoxboxUncompensated_CheckedChanged(object sender, EventArgs e)
        {
            // if uncompensated is checked then check also regular location checkbox
            if (checkBoxboxUncompensated.Checked && !checkBoxRegularLocation.Checked)
            {
                checkBoxRegularLocation.CheckedChanged -= CheckBoxRegularLocation_CheckedChanged;
                checkBoxRegularLocation.Checked = true;
                m_dataFilter.RegularLocation = true;
                checkBoxRegularLocation.CheckedChanged += CheckBoxRegularLocation_CheckedChanged;
            }
        }

        /// <summary>
        /// Applies the box's state to every row; ItemChecked is detached meanwhile so
        /// ListViewDataLogger_ItemChecked does not flip this box back after the first row changes
        /// while the others still differ.
        /// </summary>
        private void CheckBoxDataSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            listViewDataLogger.ItemChecked -= ListViewDataLogger_ItemChecked;
            UnselectAllTimeSeries();
            listViewDataLogger.ItemChecked += ListViewDataLogger_ItemChecked;
        }

        /// <summary>
        /// Unchecking regular location clears all three compensation states in both control and
        /// filter, each with its own handler detached, so compensation states are never left on
        /// without a regular location.
        /// </summary>
        private void CheckBoxRegularLocation_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxRegularLocation.Checked)
            {
                if (checkBoxboxUncompensated.Checked)
                {
                    checkBoxboxUncompensated.CheckedChanged -= CheckBoxboxUncompensated_CheckedChanged;
                    checkBoxboxUncompensated.Checked = false;
                    m_dataFilter.UnCompensated = false;
                    checkBoxboxUncompensated.CheckedChanged += CheckBoxboxUncompensated_CheckedChanged;
                }

                if (checkBoxboxPartlyCompensated.Checked)
                {
                    checkBoxboxPartlyCompensated.CheckedChanged -= CheckBoxboxPartlyCompensated_CheckedChanged;
                    checkBoxboxPartlyCompensated.Checked = false;
                    m_dataFilter.PartlyCompensated = false;
                    checkBoxboxPartlyCompensated.CheckedChanged += CheckBoxboxPartlyCompensated_CheckedChanged;
                }

                if (checkBoxboxCompensated.Checked)
                {
                    checkBoxboxCompensated.CheckedChanged -= CheckBoxboxCompensated_CheckedChanged;
                    checkBoxboxCompensated.Checked = false;
                    m_dataFilter.Compensated = false;
                    checkBoxboxCompensated.CheckedChanged += CheckBoxboxCompensated_CheckedChanged;
                }
            }
        }

        /// <summary>
        /// Splits the checked rows into suitable and unsuitable lists by asking DataController per
        /// id, and returns true if at least one row is suitable. m_dataController must already be
        /// assigned; the upload handler does that before calling.
        /// </summary>
        private bool CheckDataSeriesSuitableForUpload()
        {
            bool dataSeriesSuitableForUpload = false;

            List<Tuple<int, string>> selectedDataSeriesIDsAndMonPoints; // item1 = ID, item2 = MonPoint

            selectedDataSeriesIDsAndMonPoints = GetSelectedDataSeriesIdsAndMonPoints();

            m_dataSeriesSuitableForUpload.Clear();
            m_dataSeriesNotSuitableForUpload.Clear();

            foreach (Tuple<int, string> selectedDataSeriesIDandMonPoint in selectedDataSeriesIDsAndMonPoints)
            {
                // Check if data series is suitable for upload
                if (m_dataController.IsDataSerieSuitableForUpload(selectedDataSeriesIDandMonPoint.Item1)) //item1 = dataseriesID
                {
                    // Suitable for upload
                    m_dataSeriesSuitableForUpload.Add(selectedDataSeriesIDandMonPoint);
                }
                else
                {
                    // Not suitable for upload
                    m_dataSeriesNotSuitableForUpload.Add(selectedDataSeriesIDandMonPoint);
                }
            }

            if (m_dataSeriesSuitableForUpload.Count > 0)
            {
                dataSeriesSuitableForUpload = true;
            }

            return dataSeriesSuitableForUpload;
        }

        /// <summary>
        /// Returns true only when at least one row is checked and the user answers OK; no checked
        /// rows, Cancel, or any exception gives false.
        /// </summary>
        private bool ConfirmDeleteSeries()
        {
            bool confirmed = true;
            try
            {
                m_dataController = DataController.GetInstance();
                int noOfItems = listViewDataLogger.Items.Count;
                int noOfCheckedItems = listViewDataLogger.CheckedItems.Count;

                if (noOfCheckedItems > 0)
                {
                    if (DialogResult.OK != MessageBox.Show(string.Format(AppStrings.appMsgDeleteDataSeries, noOfCheckedItems), ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1))
                    {
                        confirmed = false;
                    }
                }
                else
                {
                    confirmed = false;
                }
            }
            catch (Exception ex)
            {
                confirmed = false;
                ResourceManagerWrapper.ShowCommonError(ex.ToString(), ex);
            }

            return confirmed;
        }

        /// <summary>
        /// Each call creates its own ToolTip: it appears after 500 ms, stays 5 s, and shows even
        /// when the form is not active.
        /// </summary>
        private void CreateToolTip(Control control, string tip)
        {
            var tt = new ToolTip();
            tt.AutoPopDelay = 5000;
            tt.InitialDelay = 500;
            tt.ReshowDelay = 500;
            tt.ShowAlways = true;
            tt.SetToolTip(control, tip);
        }

        /// <summary>
        /// Deletes each checked series through DataController on a worker thread and reports
        /// progress per series. The ids are read from the ListView before Task.Run because the
        /// control may only be touched on the UI thread; exceptions from the worker come back
        /// through the await into the catch.
        /// </summary>
        private async System.Threading.Tasks.Task DeleteDataSeries(IProgress<TaskProgressReport> progress)
        {
            IList<int> selectedDataSeriesIDs;
            TaskProgressReport report;
            int numberOfRecords;

            try
            {
                // Set first so that closing is blocked for the whole run, including the final
                // repopulation.
                m_deletingDataSeriesInProgress = true;
                m_dataController = DataController.GetInstance();
                selectedDataSeriesIDs = GetSelectedDataSeriesIds();
                // Captured once and decremented on each removal, so it always equals the table's
                // current row count inside the loop.
                numberOfRecords = m_dataTableDataSeries.Rows.Count;
                report = new TaskProgressReport();

                await System.Threading.Tasks.Task.Run(() =>
                {
                    for (int i = 0; i < selectedDataSeriesIDs.Count; i++)
                    {
                        int x = 0;
                        int id = selectedDataSeriesIDs[i];
                        // The query runs on a worker thread. The id column holds Int32 values
                        // (INT); Mono has no AsDataView, so the rows are listed. row[0] assumes
                        // the id still has a row in the table.
                        var row = m_dataTableDataSeries.AsEnumerable().Where(item => item.Field<int>("data_series_id") == selectedDataSeriesIDs[i]).ToList();

                        // Integer percentage of ids handled so far, e.g. with 3 ids it reports 33,
                        // 66 and 100.
                        report.Percentage = (((i + 1) * 100) / selectedDataSeriesIDs.Count);
                        report.Message = string.Format("{0} : {1} : {2} -- {3}", AppStrings.appDeleting, row[0]["location"], row[0]["start_time"], row[0]["end_time"]);

                        progress.Report(report);

                        // Rows are removed from the local table only when the controller reports
                        // success, so a failed delete keeps its row in the list.
                        if (m_dataController.DeleteDataSeries(id))
                        {
                            for (x = 0; x < numberOfRecords; x++)
                            {
                                // Scans the whole table because the id can appear in more than one
                                // row; the cell value is parsed from its text form.
                                if (int.Parse(m_dataTableDataSeries.Rows[x]["data_series_id"].ToString()) == id)
                                {
                                    // After RemoveAt the next row shifts into slot x, so x is
                                    // stepped back to examine it. Example: ids [5,7,9], match at
                                    // x=1 leaves [5,9], x goes back to 0 and the loop rechecks
                                    // slot 1, which now holds 9.
                                    m_dataTableDataSeries.Rows.RemoveAt(x);
                                    x--;
                                    numberOfRecords--;
                                }
                            }
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.ToString(), ex);
            }
            finally
            {
                // Repopulates even after a failure, so the list shows exactly the rows still in
                // the table, then unblocks closing.
                PopulateListView(m_dataTableDataSeries);
                m_deletingDataSeriesInProgress = false;
            }
        }

        /// <summary>
        /// Disabling shows the status strip with its progress bar and locks the filter panel, the
        /// Close button and every tool strip button.
        /// </summary>
        private void EnableButtons(bool enable)
        {
            statusStrip1.Visible = !enable;

            foreach (ToolStripItem item in toolStripData.Items)
            {
                // The exact type name match skips separators and any subclass of ToolStripButton.
                if (item.GetType().Name == "ToolStripButton")
                {
                    item.Enabled = enable;
                }
            }

            panelFilter.Enabled = enable;
            buttonClose.Enabled = enable;
        }

        /// <summary>
        /// Closing is cancelled while a delete runs, yet the settings are still saved on that
        /// attempt.
        /// </summary>
        private void FormDataFilter_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_deletingDataSeriesInProgress)
            {
                e.Cancel = true;
            }

            SaveFilterSettings();

            // Reports Yes as the dialog result to whoever shows the form when any series was
            // deleted or the last compensation succeeded.
            if (m_hasTimeSeriesDeleted || m_hasTimeSeriesCompensated)
            {
                DialogResult = DialogResult.Yes;
            }
        }

        /// <summary>
        /// The form's KeyPreview is on, so F1 reaches this handler whichever control has focus.
        /// </summary>
        private void FormDataFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                ToolStripButtonHelp_Click(sender, e);
            }
        }

        /// <summary>
        /// Sets the initial date range, binds every filter control to m_dataFilter, adds tooltips
        /// and runs the first search; any exception shows an error and closes the form.
        /// </summary>
        private void FormDataFilter_Load(object sender, EventArgs e)
        {
            bool initialized = true;
            try
            {
                m_dataFilter.InitialStartAndEndDateTime();

                // Adding a binding pushes the filter value into the control. Regular location is
                // bound first: when its stored value is false the box goes from its designer
                // default of checked to unchecked, CheckBoxRegularLocation_CheckedChanged clears
                // all three compensation flags, and the later compensation bindings then load
                // false.
                var regularLocation = new Binding("Checked", m_dataFilter, "RegularLocation", true);
                checkBoxRegularLocation.DataBindings.Add(regularLocation);

                var baroLocation = new Binding("Checked", m_dataFilter, "BaroLocation", true);
                checkBoxBaroLocation.DataBindings.Add(baroLocation);

                var suitableForHub = new Binding("Checked", m_dataFilter, "SuitableForHub", true);
                checkBoxSuitableForDiverHub.DataBindings.Add(suitableForHub);

                var uncompensated = new Binding("Checked", m_dataFilter, "UnCompensated", true);
                checkBoxboxUncompensated.DataBindings.Add(uncompensated);

                var compensated = new Binding("Checked", m_dataFilter, "Compensated", true);
                checkBoxboxCompensated.DataBindings.Add(compensated);

                var partlyCompensated = new Binding("Checked", m_dataFilter, "PartlyCompensated", true);
                checkBoxboxPartlyCompensated.DataBindings.Add(partlyCompensated);

                var sDate = new Binding("Value", m_dataFilter, "StartDate", true);
                dateTimePickerDateStart.DataBindings.Add(sDate);

                var sTime = new Binding("Value", m_dataFilter, "StartTime", true);
                dateTimePickerTimeStart.DataBindings.Add(sTime);

                var eDate = new Binding("Value", m_dataFilter, "EndDate", true);
                dateTimePickerDateEnd.DataBindings.Add(eDate);

                var eTime = new Binding("Value", m_dataFilter, "EndTime", true);
                dateTimePickerTimeEnd.DataBindings.Add(eTime);

                CreateToolTip(buttonQuery, AppStrings.appToolTipButtonSearch);
                CreateToolTip(buttonCleanQuery, AppStrings.appToolTipButtonCleanFilter);

                SearchTimeSeries();

                // Scrolling is turned on only for an 800 by 600 virtual screen.
                if (SystemInformation.VirtualScreen.Height == 600)
                {
                    if (SystemInformation.VirtualScreen.Width == 800)
                    {
                        AutoScroll = true;
                    }
                }
            }
            catch (CommunicationException cex)
            {
                initialized = false;
                ResourceManagerWrapper.ShowCommunicationError(cex);
            }
            catch (DataBLException dbe)
            {
                initialized = false;
                ResourceManagerWrapper.ShowDBError(dbe.Message, dbe);
            }
            catch (Exception ex)
            {
                initialized = false;
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                if (!initialized)
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// Parses the id from subitem 5 of each checked row; that value comes from the
        /// data_series_id column set in PopulateListView.
        /// </summary>
        private IList<int> GetSelectedDataSeriesIds()
        {
            IList<int> selectedDataSeriesIDs = new List<int>();

            foreach (ListViewItem item in listViewDataLogger.CheckedItems)
            {
                selectedDataSeriesIDs.Add(int.Parse(listViewDataLogger.Items[item.Index].SubItems[5].Text));
            }

            return selectedDataSeriesIDs;
        }

        /// <summary>
        /// Pairs each checked row's id (subitem 5) with its location text (subitem 1).
        /// </summary>
        private List<Tuple<int, string>> GetSelectedDataSeriesIdsAndMonPoints()
        {
            List<Tuple<int, string>> selectedDataSeriesIDsAndMonPoints = new List<Tuple<int, string>>();

            foreach (ListViewItem item in listViewDataLogger.CheckedItems)
            {
                selectedDataSeriesIDsAndMonPoints.Add(new Tuple<int, string>(int.Parse(listViewDataLogger.Items[item.Index].SubItems[5].Text),
                                                                             listViewDataLogger.Items[item.Index].SubItems[1].Text));
            }

            return selectedDataSeriesIDsAndMonPoints;
        }

        /// <summary>
        /// Column 0 holds only the check boxes and is not sorted. Clicking the column already
        /// sorted reverses its order; any other column becomes the sort column, ascending.
        /// </summary>
        private void ListViewDataLogger_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Get the new sorting column.
            if (e.Column == 0)
            {
                // Checkbox column no sorting for this column
                return;
            }

            ListView myListView = (ListView)sender;

            try
            {
                if (e.Column == lvwColumnSorter.SortColumn)
                {
                    // Reverse the current sort direction for this column.
                    if (lvwColumnSorter.Order == SortOrder.Ascending)
                    {
                        lvwColumnSorter.Order = SortOrder.Descending;
                    }
                    else
                    {
                        lvwColumnSorter.Order = SortOrder.Ascending;
                    }
                }
                else
                {
                    // Set the column number that is to be sorted; default to ascending.
                    lvwColumnSorter.SortColumn = e.Column;
                    lvwColumnSorter.Order = SortOrder.Ascending;
                }

                // Perform the sort with these new sort options.
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // Sorting reorders item indexes, so the row colours are reapplied afterwards.
            myListView.Sort();
            myListView.Refresh();

            SetAlternatingRowColors(myListView);
        }

        /// <summary>
        /// Checks the select-all box only when the list is non-empty and every row is checked; its
        /// handler is detached so this sync does not check or uncheck every row in turn.
        /// </summary>
        private void ListViewDataLogger_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            checkBoxDataSelectAll.CheckedChanged -= CheckBoxDataSelectAll_CheckedChanged;
            if (listViewDataLogger.Items.Count == listViewDataLogger.CheckedItems.Count && listViewDataLogger.Items.Count > 0)
            {
                checkBoxDataSelectAll.Checked = true;
            }
            else
            {
                checkBoxDataSelectAll.Checked = false;
            }

            checkBoxDataSelectAll.CheckedChanged += CheckBoxDataSelectAll_CheckedChanged;
        }

        /// <summary>
        /// Rebuilds the list from a result table; a null table gives an empty list. Both check
        /// handlers stay detached while items are cleared and added so no per-item events run.
        /// </summary>
        private void PopulateListView(DataTable dataTableResult)
        {
            listViewDataLogger.ItemChecked -= ListViewDataLogger_ItemChecked;
            checkBoxDataSelectAll.CheckedChanged -= CheckBoxDataSelectAll_CheckedChanged;

            listViewDataLogger.Items.Clear();
            int numberOfRecords = 0;
            if (dataTableResult != null)
            {
                numberOfRecords = dataTableResult.Rows.Count;
            }

            // reset to null to get sorting work
            listViewDataLogger.ListViewItemSorter = null;

            for (int i = 0; i < numberOfRecords; i++)
            {
                // Subitems are: empty check column, location, start, end, download time and id.
                // Only five columns exist, so the id at index 5 is not shown but stays readable by
                // code.
                string[] row = { "", dataTableResult.Rows[i]["location"].ToString(), dataTableResult.Rows[i]["start_time"].ToString(), dataTableResult.Rows[i]["end_time"].ToString(), dataTableResult.Rows[i]["download_time"].ToString(), dataTableResult.Rows[i]["data_series_id"].ToString() };
                ListViewItem listViewItem = new ListViewItem(row);
                listViewDataLogger.Items.Add(listViewItem);
            }

            // A new sorter per fill means each new search starts from the sorter's default order.
            lvwColumnSorter = new Controls.ListViewColumnSorter();
            // Attach the object to the ListView.
            listViewDataLogger.ListViewItemSorter = lvwColumnSorter;
            listViewDataLogger.Sort();
            listViewDataLogger.Refresh();

            // Reattached before the assignment so a change of the box applies the stored state to
            // all rows; the explicit call below covers the case where the box already matched and
            // no event fires.
            checkBoxDataSelectAll.CheckedChanged += CheckBoxDataSelectAll_CheckedChanged;
            checkBoxDataSelectAll.Checked = m_CheckBoxAllDataSelected;

            listViewDataLogger.ItemChecked += ListViewDataLogger_ItemChecked;

            UnselectAllTimeSeries();
            SetAlternatingRowColors(listViewDataLogger);
        }

        /// <summary>
        /// Progress&lt;T&gt; created on the UI thread in the delete handler delivers these calls on
        /// that thread, so the status controls can be updated here.
        /// </summary>
        private void ReportProgress(TaskProgressReport taskProgressReport)
        {
            toolStripProgressBar.Value = taskProgressReport.Percentage;
            toolStripStatusLabel.Text = taskProgressReport.Message;
        }

        /// <summary>
        /// Gives each button a minimum width of 85 pixels, turning off AutoSize so the width
        /// sticks; a 60 px button becomes 85 px, a 100 px one is unchanged.
        /// </summary>
        private void ResizeToolStripButtons()
        {
            if (toolStripButtonBarometerCompensation.Size.Width < 85)
            {
                toolStripButtonBarometerCompensation.AutoSize = false;
                toolStripButtonBarometerCompensation.Width = 85;
            }
            if (toolStripButtonExport.Size.Width < 85)
            {
                toolStripButtonExport.AutoSize = false;
                toolStripButtonExport.Width = 85;
            }
            if (toolStripButtonDelete.Size.Width < 85)
            {
                toolStripButtonDelete.AutoSize = false;
                toolStripButtonDelete.Width = 85;
            }
            if (toolStripButtonUploadToHub.Size.Width < 85)
            {
                toolStripButtonUploadToHub.AutoSize = false;
                toolStripButtonUploadToHub.Width = 85;
            }
            if (toolStripButtonHelp.Size.Width < 85)
            {
                toolStripButtonHelp.AutoSize = false;
                toolStripButtonHelp.Width = 85;
            }
        }

        /// <summary>
        /// Copies the filter and select-all state into the settings group of the current mode; any
        /// other mode writes nothing, and this method makes no Save call.
        /// </summary>
        private void SaveFilterSettings()
        {
            switch (m_ButtonClicked)
            {
                case ButtonClicked.Data:
                    Properties.Settings.Default.dataFilterData_Regular = m_dataFilter.RegularLocation;
                    Properties.Settings.Default.dataFilterData_Baro = m_dataFilter.BaroLocation;
                    Properties.Settings.Default.dataFilterData_SuitableForHub = m_dataFilter.SuitableForHub;
                    Properties.Settings.Default.dataFilterData_comp = m_dataFilter.Compensated;
                    Properties.Settings.Default.dataFilterData_partly = m_dataFilter.PartlyCompensated;
                    Properties.Settings.Default.dataFilterData_uncomp = m_dataFilter.UnCompensated;
                    Properties.Settings.Default.dataFilterData_SelectAll = m_CheckBoxAllDataSelected;
                    break;
                case ButtonClicked.Barometer:
                    Properties.Settings.Default.dataFilterBaro_Regular = m_dataFilter.RegularLocation;
                    Properties.Settings.Default.dataFilterBaro_Baro = m_dataFilter.BaroLocation;
                    Properties.Settings.Default.dataFilterBaro_SuitableForHub = m_dataFilter.SuitableForHub;
                    Properties.Settings.Default.dataFilterBaro_comp = m_dataFilter.Compensated;
                    Properties.Settings.Default.dataFilterBaro_partly = m_dataFilter.PartlyCompensated;
                    Properties.Settings.Default.dataFilterBaro_uncomp = m_dataFilter.UnCompensated;
                    Properties.Settings.Default.dataFilterBaro_SelectAll = m_CheckBoxAllDataSelected;
                    break;
            }
        }

        /// <summary>
        /// Queries with the current filter and refills the list; exceptions are not caught here but
        /// by each caller.
        /// </summary>
        private void SearchTimeSeries()
        {
            Cursor.Current = Cursors.WaitCursor;
            m_dataController = DataController.GetInstance();
            m_dataTableDataSeries = m_dataController.SearchDataSeries(m_dataFilter);
            PopulateListView(m_dataTableDataSeries);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Opens the compensation dialog for the checked ids, or asks the user to select series
        /// when none are checked.
        /// </summary>
        private void ToolStripButtonBarometerCompensation_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                IList<int> selectedDataSeriesIDs = GetSelectedDataSeriesIds();
                if (selectedDataSeriesIDs.Count <= 0)
                {
                    MessageBox.Show(AppStrings.appMsgRemindUserToSelectDataSeries, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    using (FormBarometricCompensation barometricCompensation = new FormBarometricCompensation(selectedDataSeriesIDs))
                    {
                        if (barometricCompensation.ShowDialog() == DialogResult.OK)
                        {
                            m_hasTimeSeriesCompensated = true;
                        }
                        else
                        {
                            m_hasTimeSeriesCompensated = false;
                        }
                    }
                }
            }
            catch (CommunicationException cex)
            {
                ResourceManagerWrapper.ShowCommunicationError(cex);
            }
            catch (DataBLException dbe)
            {
                ResourceManagerWrapper.ShowDBError(dbe.Message, dbe);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Confirms, then disables the UI and deletes on a worker thread while progress shows in
        /// the status strip; the progress bar is shown only for more than one series.
        /// </summary>
        private async void ToolStripButtonDelete_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            try
            {
                int noOfCheckedItems = listViewDataLogger.CheckedItems.Count;

                if (noOfCheckedItems <= 0)
                {
                    MessageBox.Show(AppStrings.appMsgExportSelectDataFile, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    if (ConfirmDeleteSeries())
                    {
                        EnableButtons(false);
                        toolStripProgressBar.Visible = (noOfCheckedItems > 1);
                        IProgress<TaskProgressReport> progress = new Progress<TaskProgressReport>(ReportProgress);
                        await DeleteDataSeries(progress);
                        // The list has already been rebuilt; unchecking select-all here clears
                        // every row and the stored select-all state.
                        checkBoxDataSelectAll.Checked = false;
                        m_hasTimeSeriesDeleted = true;
                        EnableButtons(true);
                    }
                }
            }
            catch (CommunicationException cex)
            {
                ResourceManagerWrapper.ShowCommunicationError(cex);
            }
            catch (DataBLException dbe)
            {
                ResourceManagerWrapper.ShowDBError(dbe.Message, dbe);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Needs at least one checked row and one export file type; if none is set, the export
        /// settings dialog opens once and export stops if still none is chosen.
        /// </summary>
        private void ToolStripButtonExport_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            try
            {
                DataController.GetInstance();
                int noOfCheckedItems = listViewDataLogger.CheckedItems.Count;

                if (noOfCheckedItems <= 0)
                {
                    // warning user to select data files
                    MessageBox.Show(AppStrings.appMsgExportSelectDataFile, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    return;
                }
                else
                {
                    if (!ProjectController.Instance.AtLeastOneExportFileTypeSelected())
                    {
                        // warning user to select data export files settings
                        MessageBox.Show(AppStrings.appMsgExportSelectExportFileType, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

                        FormExportDataSettings frmDataExportSettings = new FormExportDataSettings();
                        frmDataExportSettings.ShowDialog();

                        // if still not selected any export file
                        if (!ProjectController.Instance.AtLeastOneExportFileTypeSelected())
                        {
                            return;
                        }
                    }
                    // Joins the date from one picker with the time from the other; seconds are
                    // kept, milliseconds dropped.
                    DateTime dateTimeSelectedFrom = new DateTime(dateTimePickerDateStart.Value.Year, dateTimePickerDateStart.Value.Month, dateTimePickerDateStart.Value.Day,
                                                                 dateTimePickerTimeStart.Value.Hour, dateTimePickerTimeStart.Value.Minute, dateTimePickerTimeStart.Value.Second);
                    DateTime dateTimeSelectedTo = new DateTime(dateTimePickerDateEnd.Value.Year, dateTimePickerDateEnd.Value.Month, dateTimePickerDateEnd.Value.Day,
                                                                 dateTimePickerTimeEnd.Value.Hour, dateTimePickerTimeEnd.Value.Minute, dateTimePickerTimeEnd.Value.Second);
                    ExportController.Instance.Settings.DateTimeFrom = dateTimeSelectedFrom;
                    ExportController.Instance.Settings.DateTimeTo = dateTimeSelectedTo;
                    ExportController.Instance.Settings.ExportFolder = ProjectController.Instance.GetExportFolderName();

                    FormExportSetting objExport = new FormExportSetting(ExportController.Instance.Settings);
                    if (objExport.ShowDialog() != DialogResult.OK)
                        return;

                    // export selected data files

                    string[,] exportData = new string[noOfCheckedItems, 3];

                    // Each export row holds location, "start-end" text built from subitems 2 and 3
                    // (e.g. "t1" and "t2" give "t1-t2"), and the id.
                    ListView.CheckedListViewItemCollection lstViewDLoggerChecked = listViewDataLogger.CheckedItems;

                    int j = 0;
                    foreach (ListViewItem item in lstViewDLoggerChecked)
                    {
                        exportData[j, 0] = listViewDataLogger.Items[item.Index].SubItems[1].Text;
                        exportData[j, 1] = listViewDataLogger.Items[item.Index].SubItems[2].Text + "-" + listViewDataLogger.Items[item.Index].SubItems[3].Text;
                        exportData[j, 2] = listViewDataLogger.Items[item.Index].SubItems[5].Text;
                        j++;
                    }

                    FormExportData frmData = new FormExportData(exportData, noOfCheckedItems, 3, ExportController.Instance.Settings);
                    frmData.ShowDialog();
                }
            }
            catch (CommunicationException cex)
            {
                ResourceManagerWrapper.ShowCommunicationError(cex);
            }
            catch (DataBLException dbe)
            {
                ResourceManagerWrapper.ShowDBError(dbe.Message, dbe);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void ToolStripButtonHelp_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            try
            {
                // Opens the user manual page; any failure shows a "help file not found" message.
                HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.33.html");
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
        /// Checks that the list has rows and some are checked, sorts the checked ones into suitable
        /// and unsuitable lists, and opens the upload form only when at least one is suitable.
        /// </summary>
        private void ToolStripButtonUploadToHub_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            try
            {
                m_dataController = DataController.GetInstance();
                int noOfItems = listViewDataLogger.Items.Count;
                int noOfCheckedItems = listViewDataLogger.CheckedItems.Count;

                if (noOfItems <= 0)
                {
                    // show message to user, no files to export
                    MessageBox.Show(AppStrings.appMsgExportSelectDataFile, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    if (noOfItems > 0 && noOfCheckedItems <= 0)
                    {
                        // warning user to select data files
                        // show message to user, no data file is selected for export
                        MessageBox.Show(AppStrings.appMsgExportSelectDataFile, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    }
                    else
                    {
                        // Create list of selected, suitable and unsuitable timeseries for upload

                        if(!CheckDataSeriesSuitableForUpload())
                        {
                            // No suitable data series to upload
                            MessageBox.Show(AppStrings.appMsgSelectedTimeSeriesUnsuitableForUploadToDiverHub, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        }
                        else
                        {
                            // The inner catch rethrows, so failures in the upload form reach the
                            // outer handlers below.
                            try
                            {
                                FormUploadToDiverHUB frmUploadToDiverHub = new FormUploadToDiverHUB(m_dataSeriesSuitableForUpload, m_dataSeriesNotSuitableForUpload);
                                frmUploadToDiverHub.ShowDialog();
                            }
                            catch (Exception)
                            {
                                throw;
                            }
                        }                        
                    }
                }
            }
            catch (CommunicationException cex)
            {
                ResourceManagerWrapper.ShowCommunicationError(cex);
            }
            catch (DataBLException dbe)
            {
                ResourceManagerWrapper.ShowDBError(dbe.Message, dbe);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Stores the select-all box state and sets every row's check to it; DoEvents keeps the
        /// window responsive per row but lets other queued events run mid-loop.
        /// </summary>
        private void UnselectAllTimeSeries()
        {
            m_CheckBoxAllDataSelected = checkBoxDataSelectAll.Checked;
            for (int i = 0; i < listViewDataLogger.Items.Count; i++)
            {
                listViewDataLogger.Items[i].Checked = m_CheckBoxAllDataSelected;
                Application.DoEvents();
            }
        }

        #endregion Methods

        /// <summary>
        /// Carries one progress step: the integer percentage for the progress bar and the text for
        /// the status label.
        /// </summary>
        private class TaskProgressReport
        {
            public string Message { get; set; }

            public int Percentage { get; set; }
        }
    }
}
