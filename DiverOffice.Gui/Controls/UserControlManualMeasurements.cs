/*
 * Shows one location's manual measurements in a read-only grid and lets the user add, edit,
 * delete, import and export them, and mark one as the default reference.
 * PopulateDataGridWithManualMeasurements is the hub: it stores the project, location and location
 * name, loads the rows through ManualMeasurementController, converts them to application units,
 * rebinds the grid while keeping the user's sort, and enables or disables the buttons. New, edit,
 * delete and set-default all call it again with the stored values, so it must run once before any
 * button is used. Button, menu and grid events route to private action methods that read the
 * current or selected row's cells by column name, open dialogs and call the controller. Every
 * method here that gets a controller disposes it in a finally block, except Populate, which
 * disposes it at its end.
 */
using DiverOffice.BL;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;

namespace DiverOffice.Gui.Controls
{
    public partial class UserControlManualMeasurements : UserControl
    {
        /// <summary>
        /// Holds the Value column header exactly as the designer resources set it, so each populate
        /// can append the unit to the original text. With a unit named "cm", the header becomes
        /// "&lt;header&gt; (cm)" every time, instead of gaining another " (cm)" on each refresh.
        /// </summary>
        private readonly string m_valueHeaderText;
        /// <summary>
        /// These three are set only by PopulateDataGridWithManualMeasurements and are reused by
        /// every action that refreshes the grid or talks to the controller.
        /// </summary>
        private int m_locationID;
        private string m_locationName;
        private int m_projectID;

        public UserControlManualMeasurements ()
        {
            // The designer must run first, because the next lines read and change the columns and
            // the row template it creates.
            InitializeComponent();
            m_valueHeaderText = dataGridViewManualMeasurements.Columns["Value"].HeaderText;
            // A missing license counts as false. When the flag is off, the default button, the
            // useToReference column and the row context menu all disappear, so no route to
            // SetDefaultManualMeasurement remains.
            bool userManualMeasurements = ApplicationController.License?.EnableUserSelectableManualMeasurementForBaroComp ?? false;
            this.buttonDefault.Visible = userManualMeasurements;
            dataGridViewManualMeasurements.Columns["useToReference"].Visible = userManualMeasurements;
            if (!userManualMeasurements)
                dataGridViewManualMeasurements.RowTemplate.ContextMenuStrip = null;
            // The approved column stays bound even though it is hidden, because delete and edit
            // read its cell to refuse changes to approved rows.
            dataGridViewManualMeasurements.Columns["approved"].Visible = false;
        }

        /// <summary>
        /// Loads the rows for the given location and rebinds the grid. Its parameters are kept in
        /// fields, so later refreshes reload the same location.
        /// </summary>
        public void PopulateDataGridWithManualMeasurements(int currentProjectID,
            int currentLocationID, string currentLocationName)
        {
            m_projectID = currentProjectID;
            m_locationID = currentLocationID;
            m_locationName = currentLocationName;

            ManualMeasurementController manualMeasurementController = ManualMeasurementController.GetInstance();
            DataTable dataTable = manualMeasurementController.GetManualMeasurement(m_locationID);
            // The table's values are converted in place before binding, so the grid and the Value
            // header both show the application's length unit rather than the stored one.
            manualMeasurementController.ConvertValuesToApplicationUnits(dataTable);

            // The sort column and direction are captured before DataSource is replaced, because
            // rebinding clears the grid's sort state.
            DataGridViewColumn sortedColumnBac = dataGridViewManualMeasurements.SortedColumn;
            int sortedColumnBacIndex = -1;
            if (sortedColumnBac != null)
            {
                sortedColumnBacIndex = sortedColumnBac.Index;
            }
            SortOrder sortedOrder = dataGridViewManualMeasurements.SortOrder;
           
            // Populate the datagrid with Manual measurements from the database
            dataGridViewManualMeasurements.Columns["DateTime"].DataPropertyName = "date_time";
            dataGridViewManualMeasurements.Columns["DateTime"].DefaultCellStyle.Format = CultureManager.FullDateTimePattern;
            // The DataPropertyName values map the designer columns to the table columns returned
            // by the controller. Cells are later read by these column names, such as "approved"
            // and "measurement_id", so renaming a column breaks those reads.
            dataGridViewManualMeasurements.Columns["Value"].DataPropertyName = "measurement_value";
            dataGridViewManualMeasurements.Columns["length_unit_id"].DataPropertyName = "length_unit_id";
            dataGridViewManualMeasurements.Columns["measurement_id"].DataPropertyName = "measurement_id";
            dataGridViewManualMeasurements.Columns["useToReference"].DataPropertyName = "use_to_reference";
            dataGridViewManualMeasurements.Columns["approved"].DataPropertyName = "approved";
            dataGridViewManualMeasurements.Columns["location_id"].DataPropertyName = "location_id";
            dataGridViewManualMeasurements.DataSource = dataTable;
            dataGridViewManualMeasurements.Columns["Value"].HeaderText = m_valueHeaderText + " (" + manualMeasurementController.LengthUnit.GuiName + ")";
            
            // This stops the bound view from offering a new blank row. It matches
            // AllowUserToAddRows being false in the designer.
            dataTable.DefaultView.AllowNew = false;

            // restore sorted order if previously set  
            ListSortDirection listSortDirection = ListSortDirection.Ascending; bool isSortedColumn = true;
            // Example: if the user last sorted the DateTime column descending, then
            // sortedColumnBacIndex is 1 and sortedOrder is Descending, so after rebinding the grid
            // is sorted on Columns[1] descending again. With SortOrder.None, no sort is applied.
            switch (sortedOrder)
            {
                case SortOrder.Ascending:
                    listSortDirection = ListSortDirection.Ascending;
                    break;
                case SortOrder.Descending:
                    listSortDirection = ListSortDirection.Descending;
                    break;
                case SortOrder.None:
                    isSortedColumn = false;
                    break;
            }
            if (isSortedColumn)
            {
                // This index is only used when a sort was active, and a sort implies SortedColumn
                // was non-null, so the index is not -1 here.
                DataGridViewColumn colSorted = dataGridViewManualMeasurements.Columns[sortedColumnBacIndex];
                dataGridViewManualMeasurements.Sort(colSorted, listSortDirection);
            }
            dataGridViewManualMeasurements.Refresh();

            // LocateRow runs after the rebind and sort, so it searches the rows in their final
            // order. After this, the buttons are enabled only when the table has at least one row;
            // New and Import stay usable on an empty location.
            LocateRow();

            // Set the buttons     
            EnableButtons(dataTable.Rows.Count > 0);
            // The controller is disposed here without a finally, so an exception thrown earlier in
            // this method skips this call.
            manualMeasurementController.Dispose();
        }

        /// <summary>
        /// Deletes the current row after a Yes/No confirmation, then reloads the grid. If no row is
        /// current, it only reminds the user to select one.
        /// </summary>
        private void DeleteManualMeasurement()
        {
            ManualMeasurementController controller = ManualMeasurementController.GetInstance();
            try
            {
                if (dataGridViewManualMeasurements.CurrentRow != null)
                {
                    // The cast requires a real boolean. A DBNull in the approved cell throws
                    // InvalidCastException, which the general catch below reports. Approved rows
                    // are refused before the confirmation dialog appears.
                    if ((Boolean)dataGridViewManualMeasurements.CurrentRow.Cells["approved"].Value)
                    {
                        ResourceManagerWrapper.ShowWarningMessage(AppStrings.appManualmeasurementsEditApprovedWarning, new Exception());
                        // Returning from inside the try still runs the finally block, so the
                        // controller is disposed on this path too.
                        return;
                    }

                    if (DialogResult.Yes == MessageBox.Show(AppStrings.appMsgDeleteManualMeasurementWarning,
                        ResourceManagerWrapper.ApplicationTitle, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1))
                    {
                        // The id is read from the cell's text form, so a numeric value such as 17
                        // becomes "17" and is parsed back to the integer 17.
                        int measurementId = int.Parse(dataGridViewManualMeasurements.CurrentRow.Cells["measurement_id"].Value.ToString());               
                        controller.DeleteManualMeasurement(measurementId, m_locationID);

                        PopulateDataGridWithManualMeasurements(m_projectID, m_locationID, m_locationName);
                    }
                }
                else
                {
                    MessageBox.Show(AppStrings.appMsgRemindUserToSelectManualMeasurement, ResourceManagerWrapper.MessageBoxTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
            catch (CommunicationException communicationException)
            {
                ResourceManagerWrapper.ShowCommunicationError(communicationException);
            }
            catch (DataBLException dataException)
            {
                ResourceManagerWrapper.ShowDBError(dataException.Message, dataException);
            }
            catch (Exception exception)
            {
                ResourceManagerWrapper.ShowCommonError(exception.Message, exception);
            }
            finally
            {
                controller.Dispose();
            }
        }

        /// <summary>
        /// Copies the current row into a ManualMeasurement, shows it in FormManualMeasurements, and
        /// on OK reloads the grid and selects the edited row again.
        /// </summary>
        private void EditManualMeasurement()
        {
            using (FormManualMeasurements editManualMeasurementDlg = new FormManualMeasurements())
            {
                ManualMeasurementController controller = ManualMeasurementController.GetInstance();
                try
                {
                    // The unit name given to the dialog matches the unit the grid values were
                    // converted to, so the dialog shows the value in the same unit as the grid.
                    ManualMeasurement manualMeasurement = new ManualMeasurement
                    {
                        LocationID = m_locationID,
                        LocationName = m_locationName,
                        GuiUnit = controller.LengthUnit.GuiName
                    };
                    if (dataGridViewManualMeasurements.CurrentRow != null)
                    {
                        manualMeasurement.Approved = (Boolean)dataGridViewManualMeasurements.CurrentRow.Cells["approved"].Value;
                        if (manualMeasurement.Approved)
                        {
                            ResourceManagerWrapper.ShowWarningMessage(AppStrings.appManualmeasurementsEditApprovedWarning, new Exception());
                            return;
                        }
                        manualMeasurement.MeasurementID = int.Parse(dataGridViewManualMeasurements.CurrentRow.Cells["measurement_id"].Value.ToString());
                        // The Value cell holds the already converted number. Its ToString and
                        // decimal.Parse both use the current culture, so the round trip keeps the
                        // decimal separator consistent.
                        manualMeasurement.Value = decimal.Parse(dataGridViewManualMeasurements.CurrentRow.Cells["Value"].Value.ToString());
                        // Date and Time both receive the same DateTime, and each part of the
                        // dialog uses the part it needs.
                        DateTime dateTime = Convert.ToDateTime(dataGridViewManualMeasurements.CurrentRow.Cells["DateTime"].Value.ToString());
                        manualMeasurement.Date = dateTime;
                        manualMeasurement.Time = dateTime;
                        manualMeasurement.IsDefault = (Boolean)dataGridViewManualMeasurements.CurrentRow.Cells["useToReference"].Value;
                        editManualMeasurementDlg.NewAndEditManualMeasurement(manualMeasurement);
                        if(editManualMeasurementDlg.ShowDialog() == DialogResult.OK)
                        {
                            PopulateDataGridWithManualMeasurements(m_projectID, m_locationID, m_locationName);
                            // The reload has already moved the selection through LocateRow(), so
                            // the edited row is found again here by its id.
                            LocateRow(manualMeasurement.MeasurementID);
                        }
                        
                    }
                    else
                    {
                        MessageBox.Show(AppStrings.appMsgRemindUserToSelectManualMeasurement, 
                            ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (CommunicationException communicationException)
                {
                    ResourceManagerWrapper.ShowCommunicationError(communicationException);
                }
                catch (DataBLException dataException)
                {
                    ResourceManagerWrapper.ShowDBError(dataException.Message, dataException);
                }
                catch (Exception exception)
                {
                    ResourceManagerWrapper.ShowCommonError(exception.Message, exception);
                }
                finally
                {
                    controller.Dispose();
                }
            }
        }

        /// <summary>
        /// Only the buttons that need an existing row are switched. The New and Import buttons are
        /// not touched.
        /// </summary>
        private void EnableButtons (bool enabled)
        {
            buttonDefault.Enabled = enabled;
            buttonDeleteManualMeasurement.Enabled = enabled;
            buttonEditManualMeasurement.Enabled = enabled;
            buttonExport.Enabled = enabled;
        }

        private void ExportManualMeasurements()
        {
            // Prepare for giving some parameters to the save dialog
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                InitialDirectory = ProjectController.Instance.CurrentProject.ProjectFolder
            };
            // The export writer takes an array of locations. Here it gets a one-element array
            // holding only the displayed location.
            Location[] saveLocationArray = new Location[] { LocationController.GetInstance().GetLocation(m_locationID) };
            // The suggested file name is the localized option text, a hyphen, and the location
            // name.
            string defaultName = AppStrings.appManualMeasurementOption + "-" + m_locationName;

            // Show the dialog
            saveFileDialog.Title = AppStrings.appExportManualMeasurementsTitle;
            saveFileDialog.Filter = AppStrings.appExportManualMeasurementsToCsvFile;
            saveFileDialog.FileName = defaultName;

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Any failure in writing the file is shown as a warning, and then the
                    // open-folder prompt is skipped.
                    ExportManualMeasurement.WriteManualMeasurementsToCsvFile(saveLocationArray, saveFileDialog.FileName);
                    OpenCsvFileFolder(saveFileDialog.FileName);
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            // The dialog is disposed after the export attempt, whether the user confirmed or
            // cancelled.
            saveFileDialog.Dispose();
        }

        private void ImportManualMeasurements()
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = AppStrings.appDialogTextFiles + "|*.txt;*.csv";
                openFileDialog.Title = AppStrings.appDialogSelectDataSourceFile;
                if (DialogResult.OK == openFileDialog.ShowDialog())
                {
                    try
                    {
                        // The unit definitions are updated before the import dialog opens. If that
                        // fails, the missing-XML error is shown and the import is abandoned
                        // without opening the file.
                        UnitUpdaterXML.UpdateUnits();
                    }
                    catch (Exception exception)
                    {
                        ResourceManagerWrapper.ShowBLCustomError(AppStrings.appMsgMissingXML, exception);
                        return;
                    }

                    using (FormImportManualMeasurement dlg = new FormImportManualMeasurement(openFileDialog.FileName))
                    {
                        dlg.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Scans every row and compares the text of the cell at index 4, ignoring case, with
        /// "true". On each match it moves both the selection and the current cell to the first cell
        /// of that row, so the last matching row wins. Any exception, such as a null cell value or
        /// no current cell on an empty grid, is swallowed and leaves the selection as it was.
        /// </summary>
        private void LocateRow()
        {
            try
            {
                for (int i = 0; i < dataGridViewManualMeasurements.Rows.Count; i++)
                {
                    if (dataGridViewManualMeasurements.Rows[i].Cells[4].Value.ToString().ToLower().Equals("true"))
                    {
                        dataGridViewManualMeasurements.CurrentCell.Selected = false;
                        dataGridViewManualMeasurements.Rows[i].Selected = true;
                        dataGridViewManualMeasurements.Rows[i].Cells[0].Selected = true;
                        dataGridViewManualMeasurements.CurrentCell = dataGridViewManualMeasurements.SelectedCells[0];
                    }
                }
            }
            catch
            {
                // do nothing
            }
        }

        /// <summary>
        /// Does the same scan but compares the measurement_id text with the given id. For example,
        /// id 42 matches only a cell whose text is "42".
        /// </summary>
        private void LocateRow(int manualMeasureId)
        {
            try
            {
                for (int i = 0; i < dataGridViewManualMeasurements.Rows.Count; i++)
                {
                    if (dataGridViewManualMeasurements.Rows[i].Cells["measurement_id"].Value.ToString().ToLower().Equals(manualMeasureId.ToString()))
                    {
                        dataGridViewManualMeasurements.CurrentCell.Selected = false;
                        dataGridViewManualMeasurements.Rows[i].Selected = true;
                        dataGridViewManualMeasurements.Rows[i].Cells[0].Selected = true;
                        dataGridViewManualMeasurements.CurrentCell = dataGridViewManualMeasurements.SelectedCells[0];
                    }
                }
            }
            catch
            {
                // do nothing
            }
        }

        /// <summary>
        /// Opens FormManualMeasurements with a measurement that has only its location and unit
        /// filled, and reloads the grid when the dialog returns OK.
        /// </summary>
        private void NewManualMeasurement()
        {
            ManualMeasurementController controller = ManualMeasurementController.GetInstance();
            FormManualMeasurements newManualMeasurementDlg = new FormManualMeasurements();
            try
            {
                ManualMeasurement manualMeasurement = new ManualMeasurement()
                {
                    LocationID = m_locationID,
                    LocationName = m_locationName,
                    GuiUnit = controller.LengthUnit.GuiName
                };
                newManualMeasurementDlg.NewAndEditManualMeasurement(manualMeasurement);
                if(newManualMeasurementDlg.ShowDialog() == DialogResult.OK)
                {
                    PopulateDataGridWithManualMeasurements(m_projectID, m_locationID, m_locationName);
                }
                
            }
            catch (CommunicationException communicationException)
            {
                ResourceManagerWrapper.ShowCommunicationError(communicationException);
            }
            catch (DataBLException dataException)
            {
                ResourceManagerWrapper.ShowDBError(dataException.Message, dataException);
            }
            catch (Exception exception)
            {
                ResourceManagerWrapper.ShowCommonError(exception.Message, exception);
            }
            finally
            {
                // Both the dialog and the controller are released here on every path, including
                // when an error is reported.
                newManualMeasurementDlg.Dispose();
                controller.Dispose();
            }
        }

        private void OpenCsvFileFolder(string csvFilename)
        {
            // The folder is opened only if the user answers Yes to the success message.
            if (MessageBox.Show(AppStrings.msgExportSuccessful_OpenFolderToViewFiles,
                    ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    // The "/select," argument makes Explorer open the folder with the exported
                    // file already highlighted. The path is quoted so that spaces in it do not
                    // split the argument.
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = "explorer.exe",
                        Arguments = "/select, \"" + csvFilename + "\""
                    });
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    // explorer.exe is there on Windows only; elsewhere the desktop opens the folder.
                    HelpManager.Open(System.IO.Path.GetDirectoryName(csvFilename));
                }
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Marks the selected row's measurement as the default reference, reloads the grid, and
        /// then restores a row selection. The sender and event args are passed on from the button,
        /// the menu item, or a deferred cell click.
        /// </summary>
        private void SetDefaultManualMeasurement(object sender, EventArgs e)
        {
            var manualMeasurementController = ManualMeasurementController.GetInstance();
            try
            {
                // MultiSelect is false and selection is by full row, so there is at most one
                // selected row.
                var dataGridViewRows = dataGridViewManualMeasurements.SelectedRows;
                if (dataGridViewRows.Count > 0)
                {
                    // The id and index are read before the reload, because rebinding replaces
                    // every row object in the grid.
                    var selectedManualMeasurementId = Convert.ToInt32(dataGridViewRows[0].Cells["measurement_id"].Value);
                    var selectedRowIndex = dataGridViewRows[0].Index;

                    manualMeasurementController.SetDefaultManualMeasurement(selectedManualMeasurementId, m_locationID);
                    PopulateDataGridWithManualMeasurements(m_projectID, m_locationID, m_locationName);

                    // When the call comes from a cell click, the clicked column is searched for
                    // the first cell whose text is "true", and that row is selected. Button and
                    // menu calls pass plain EventArgs and select by the old row index instead.
                    if (e is DataGridViewCellEventArgs)
                    {
                        for (int i = 0; i < dataGridViewManualMeasurements.Rows.Count; i++)
                        {
                            if (dataGridViewManualMeasurements.Rows[i].Cells[((DataGridViewCellEventArgs)e).ColumnIndex]
                                .Value.ToString().ToLower().Equals("true"))
                            {
                                dataGridViewManualMeasurements.Rows[i].Selected = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        dataGridViewManualMeasurements.Rows[selectedRowIndex].Selected = true;
                    }
                    
                    
                }
            }
            catch (CustomBLException bLexception)
            {
                ResourceManagerWrapper.ShowBLCustomError(bLexception.Message, bLexception);
            }
            catch (DataBLException dataBLException)
            {
                ResourceManagerWrapper.ShowDBError(dataBLException.Message, dataBLException);
            }
            catch (Exception exception)
            {
                ResourceManagerWrapper.ShowCommonError(exception.Message, exception);
            }
            finally
            {
                manualMeasurementController.Dispose();
            }
        }

        private void ButtonDefault_Click(object sender, EventArgs e)
        {
            SetDefaultManualMeasurement(sender, e);   
        }

        private void ButtonExport_Click(object sender, EventArgs e)
        {
            ExportManualMeasurements();
        }

        private void ButtonImport_Click(object sender, EventArgs e)
        {
            ImportManualMeasurements();
        }

        private void ButtonMMDelete_Click(object sender, EventArgs e)
        {
            DeleteManualMeasurement();        
        }

        private void ButtonMMEdit_Click(object sender, EventArgs e)
        {
            EditManualMeasurement();        
        }

        private void ButtonMMNew_Click(object sender, EventArgs e)
        {
            NewManualMeasurement();
        }

        /// <summary>
        /// BeginInvoke defers the work until the grid has finished handling the click.
        /// SetDefaultManualMeasurement rebinds the DataSource and changes the selection, which the
        /// grid does not allow from inside its own cell event.
        /// </summary>
        private void DataGridViewManualMeasurements_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 4 && dataGridViewManualMeasurements.CurrentCell is DataGridViewCheckBoxCell)
            {
                    this.BeginInvoke((MethodInvoker)delegate { this.SetDefaultManualMeasurement(sender, e); });
            }
        }

        private void DataGridViewManualMeasurements_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 means the header was double-clicked, so no edit is opened for it.
            if (e.RowIndex > -1)
            {
                EditManualMeasurement();
            }
        }

        private void DataGridViewManualMeasurements_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clicking the header of column 0 or column 1 runs LocateRow again, so the row it
            // picks stays selected after re-sorting.
            if (e.ColumnIndex == 0 || e.ColumnIndex == 1)
            {
                LocateRow();
            }
        }

        private void SetDefaultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The context menu takes the same route as the default button. Its plain EventArgs
            // make SetDefaultManualMeasurement reselect the row by its index.
            ButtonDefault_Click(sender, e);
        }
    }
}
