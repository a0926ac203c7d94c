/*
 * Handles the main window's menu, toolbar, search box and tree-view keyboard actions. Typing in
 * the search box builds m_foundTreeNodesAfterSearch, a linked list of location nodes that match by
 * name or logger serial number. Enter and F3, in the search box or the tree, then step through
 * that list by rotating it. The import actions share the remembered folder in
 * Settings.Default.importCsvFileFolder, show an import dialog, and then rebuild the tree with
 * PopulateTreeView. Around programmatic Expand and LoadTimeSeriesForLocation calls, the code sets
 * m_eventsTreeViewBrowserDisabled or m_eventTreeViewBrowserBeforeExpandDisabled to true and clears
 * it right after.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using NLog;
using DiverOffice.BL;
using DiverOffice.Gui.Properties;
using System.IO;
using System.Linq;

namespace DiverOffice.Gui
{
    public partial class FormMainWindow : Form
    {
        /// <summary>
        /// Matches the search text case-insensitively as a substring of each location's Name or
        /// LoggerSettings.SerialNumber. It sorts the hits by m_treeViewSortOrder and maps each hit
        /// to its node directly under the root. The node list replaces m_foundTreeNodesAfterSearch
        /// only after the whole list is built.
        /// </summary>
        private void SearchTreeviewNode()
        {
            var list = LocationController.GetInstance().AllLocationsInCurrentProject.ToList();

            //find all locations that I can related to one of the treenodes
            var found1 = list.Where(x => x.Name.ToLower().Contains(textBoxSearch.Text.ToLower())).ToList();

            // Locations without a serial number are filtered out first, because calling ToLower on
            // a null SerialNumber would throw.
            var found3 = list.Where(x => x.LoggerSettings.SerialNumber != null)
                             .Where(x => x.LoggerSettings.SerialNumber.ToLower().Contains(textBoxSearch.Text.ToLower()))
                             .ToList();

            // Union does not repeat elements that the default equality comparer treats as equal. A
            // location that matches both by name and by serial appears once when both lists hold
            // the same object.
            var found = found1.Union(found3)
                              .ToList();

            // Any sort value other than NameDesc or SequenceNo, including NameAsc, falls to
            // ascending by name. The order here is the order in which F3 visits the hits.
            switch (m_treeViewSortOrder)
            {
                case TreeViewSortOrder.NameDesc:
                    found = found.OrderByDescending(x => x.Name).ToList();
                    break;
                case TreeViewSortOrder.SequenceNo:
                    found = found.OrderBy(x => x.DiverFieldSequenceNumber).ToList();
                    break;
                case TreeViewSortOrder.NameAsc:
                default:
                    found = found.OrderBy(x => x.Name).ToList();
                    break;
            }

            var newListLinkedList = new LinkedList<TreeNode>();
            foreach (var foundLocation in found)
            {
                // A node is matched when its Tag equals the location ID as a string. When no child
                // of the root matches, FirstOrDefault gives null, and that null is still appended
                // to the list.
                var foundTreeNode = treeViewBrowser.Nodes[0].Nodes
                    .OfType<TreeNode>()
                    .FirstOrDefault(node => node.Tag.Equals(foundLocation.ID.ToString()));

                newListLinkedList.AddLast(foundTreeNode);
            }

            // Until this assignment, m_foundTreeNodesAfterSearch still holds the previous results.
            // If anything above throws, the caller's catch clears the list.
            this.m_foundTreeNodesAfterSearch = newListLinkedList;
        }

        /// <summary>
        /// Each keystroke redoes the whole search and selects the first hit in sort order. An empty
        /// text box matches every location, because every string contains the empty string.
        /// </summary>
        private void TextBoxSearch_TextChanged(object sender, EventArgs e)
        {
            try
            {
                SearchTreeviewNode();

                var firstNode = this.m_foundTreeNodesAfterSearch.FirstOrDefault();
                this.treeViewBrowser.SelectedNode = firstNode;
            }
            catch
            {
                // On any failure during the search or the selection, the list is emptied, so Enter
                // and F3 do nothing until the next successful search.
                this.m_foundTreeNodesAfterSearch.Clear();
            }

            // Focus goes back to the search box after the tree selection changes, so the user can
            // keep typing.
            this.textBoxSearch.Focus();
        }

        private void ButtonSearch_Click(object sender, EventArgs e)
        {
            this.SearchLoopThroughTreeView(this.textBoxSearch.Text, true);
        }

        /// <summary>
        /// Enter and F3 step forward; Shift+F3 steps backward. The test is `e.Modifiers !=
        /// Keys.Shift`, so Ctrl+F3 or Ctrl+Shift+F3 also count as forward, because their modifiers
        /// are not exactly Shift.
        /// </summary>
        private void TextBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.SearchLoopThroughTreeView(this.textBoxSearch.Text, true);
            }

            if (e.KeyCode == Keys.F3)
            {
                this.SearchLoopThroughTreeView(this.textBoxSearch.Text, e.Modifiers != Keys.Shift);
            }
        }

        /// <summary>
        /// Going forward takes the head of the list and going backward takes the tail; that node
        /// then moves to the other end. For example, with A,B,C, a forward step selects A and
        /// leaves B,C,A, and the next forward step selects B. From A,B,C, a backward step selects C
        /// and leaves C,A,B. searchText is used only to choose which node to select.
        /// </summary>
        private void SearchLoopThroughTreeView(string searchText, bool searchDescending)
        {
            // With an empty list, the method only moves focus to the tree.
            if (this.m_foundTreeNodesAfterSearch.Count > 0)
            {
                TreeNode nodeToFocus = searchDescending 
                    ? this.m_foundTreeNodesAfterSearch.First() 
                    : this.m_foundTreeNodesAfterSearch.Last();

                // If the location node's Name contains the text, the location itself is selected.
                // Otherwise the hit is handled as a serial-number match, and the location's
                // logger-settings child is selected instead.
                if (nodeToFocus.Name.ToLower().Contains(searchText.ToLower()))
                {
                    this.treeViewBrowser.SelectedNode = nodeToFocus;
                }
                else
                {
                    // The flag is raised only around Expand, so the tree's event handlers skip the
                    // expansion this search triggers.
                    this.m_eventsTreeViewBrowserDisabled = true;
                    nodeToFocus.Expand();
                    this.m_eventsTreeViewBrowserDisabled = false;

                    //find the logger settings node and select it
                    var loggerSettingsNode = nodeToFocus.Nodes
                        .OfType<TreeNode>()
                        .FirstOrDefault(node => node.Text == AppStrings.appTreeNodeLoggerSettings);

                    this.treeViewBrowser.SelectedNode = loggerSettingsNode;
                }

                //move the first/last node to the last/first position respective to the current move direction
                if (searchDescending)
                {
                    this.m_foundTreeNodesAfterSearch.RemoveFirst();
                    this.m_foundTreeNodesAfterSearch.AddLast(nodeToFocus);
                }
                else
                {
                    this.m_foundTreeNodesAfterSearch.RemoveLast();
                    this.m_foundTreeNodesAfterSearch.AddFirst(nodeToFocus);
                }
            }

            // Focus moves to the tree so the next F3 reaches TreeViewBrowser_KeyDown, which calls
            // this method again.
            this.treeViewBrowser.Focus();
        }

        /// <summary>
        /// Disposes the LocationController instance before rebuilding the tree. An exception from
        /// either step is shown with ShowCommonError and does not leave the handler.
        /// </summary>
        private void ToolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                LocationController.DisposeInstanceIfExists();
                PopulateTreeView();
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
        }

        #region License
        /// <summary>
        /// The certificate public key data is handed to the license form before it opens as a modal
        /// dialog. A failure is logged through nLogger and shown to the user.
        /// </summary>
        private void LicenseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                using (var f = new FormLicense())
                {
					f.CertificatePublicKeyData = _certPublicKeyData;
					f.ShowDialog();
                }
            }
            catch (Exception exp)
            {
                nLogger.Error(exp);
                ResourceManagerWrapper.ShowCommonError(exp.Message, exp);
            }
        }

        #endregion License

        #region  BaroCompensationOptions

        /// <summary>
        /// Click on menu item edit barocompensation options
        /// </summary>
        private void DefaultBaroCompensationOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog opens only when GetCurrentProjectID returns zero or more; a negative ID
            // makes the menu item do nothing.
            if (ProjectController.Instance.GetCurrentProjectID() >= 0)
            {
                FormDefaultBaroCompensationOption f = new FormDefaultBaroCompensationOption(ProjectController.Instance.GetCurrentProjectID());

                f.ShowDialog();

                f.Dispose();
            }
        }
        #endregion

        #region Menu items


        #region Menu Project


        /// <summary>
        /// Nothing happens unless the user confirms the merge warning. An empty location name is
        /// passed to the merge form, and the whole tree is rebuilt afterwards.
        /// </summary>
        private void MergeTimeSeriesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(AppStrings.msgMergeCantBeUndone, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) { return; }

            FormMergeTimeSeries f = new FormMergeTimeSeries(string.Empty, false);
            f.ShowDialog();

            this.PopulateTreeView();
            treeViewBrowser.Focus();
        }

        /// <summary>
        /// Requires the selected node to sit directly under a location node, because both the
        /// location ID (from Tag) and the location Name are read from SelectedNode.Parent.
        /// </summary>
        private void MergeLocationTimeSeriesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(AppStrings.msgMergeCantBeUndone, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) { return; }

            // The ID is captured before the dialog runs, because the node is looked up again
            // afterwards by this ID.
            string selectedLocationId = treeViewBrowser.SelectedNode.Parent.Tag.ToString();

            FormMergeTimeSeries f = new FormMergeTimeSeries(treeViewBrowser.SelectedNode.Parent.Name, false);

            f.ShowDialog();

            try
            {
                // Finds the location node again under the root by comparing Tag strings.
                // LoadTimeSeriesForLocation then reloads its series, and the first child of the
                // location's last child is selected.
                TreeNode locationNodeAfterMerge = treeViewBrowser.Nodes[0].Nodes.Cast<TreeNode>().FirstOrDefault(tn => tn.Tag.ToString() == selectedLocationId);
                TreeNode locationNode = LoadTimeSeriesForLocation(-1, locationNodeAfterMerge, locationNodeAfterMerge, true);

                treeViewBrowser.SelectedNode = locationNode.LastNode.FirstNode;
            }
            catch
            {
                // If the lookup or the reselect fails, for example when the node is not found or
                // has no children, the tree is simply rebuilt.
                PopulateTreeView();
            }

            treeViewBrowser.Focus();
        }

        #endregion Project


        #region Monitoring Point

        #endregion Monitoring Point

        #region Data series

        #endregion Data series

        #region Diver

        /// <summary>
        /// After the modal Diver-Gate dialog closes, the tree is rebuilt and the node for
        /// LoggerController's DataSeriesID is selected. The form is disposed in finally, even when
        /// an error is shown.
        /// </summary>
        private void ShowFormDiverGate()
        {
            FormDiverGate f = new FormDiverGate();
            try
            {
                f.ShowDialog();
                PopulateTreeViewAndSelectNode(LoggerController.GetInstance().DataSeriesID);
            }
            catch (Exception exp)
            {
                ResourceManagerWrapper.ShowCommonError(exp.Message, exp);
            }
            finally
            {
                f.Dispose();
            }
        }

        /// <summary>
        /// Shows the network settings dialog as a modal dialog and disposes it in finally, whether
        /// or not an error was reported.
        /// </summary>
        private void ShowFormDiverGateSettings()
        {
            FormDiverDxtNetworkSettings f = new FormDiverDxtNetworkSettings();
            try
            {
                f.ShowDialog();
            }
            catch (Exception exp)
            {
                ResourceManagerWrapper.ShowCommonError(exp.Message, exp);
            }
            finally
            {
                f.Dispose();
            }
        }

        private void ToolStripMenuItemViewDiverGate_Click(object sender, EventArgs e)
        {
            this.ShowFormDiverGate();
        }



        #endregion Diver

        #region Help

        /// <summary>
        /// Opens the welcome form without blocking, owned by this window.
        /// m_welcomeToDiverOfficeFormActive stays true until WelcomeToForm_FormClosed resets it.
        /// Each call replaces the WelcomeToForm field with a new form, and the cursor is reset in
        /// finally.
        /// </summary>
        private void ShowFormWelcome(string url)
        {
            Cursor.Current = Cursors.WaitCursor;
            WelcomeToForm = new FormWelcome(url);
            try
            {
                m_welcomeToDiverOfficeFormActive = true;
                WelcomeToForm.Show(this);
                WelcomeToForm.FormClosed += new FormClosedEventHandler(WelcomeToForm_FormClosed);
                WelcomeToForm.BringToFront();
                WelcomeToForm.Activate();
            }
            catch (Exception exp)
            {
                ResourceManagerWrapper.ShowCommonError(exp.Message, exp);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Attached in ShowFormWelcome, so closing the welcome form marks it as inactive again.
        /// </summary>
        void WelcomeToForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_welcomeToDiverOfficeFormActive = false;
        }

        /// <summary>
        /// async void, so every exception must be caught inside it. The catch below does that by
        /// marking the form inactive without any message. When started on the UI thread, the code
        /// after the await resumes there, so ShowFormWelcome runs on the UI thread.
        /// </summary>
        private async void ShowWelcomeFormAtStartup()
        {
            var welcomeTo = new WelcomeTo();
            try
            {
                // GetWelcomeToUrl is given the configured XML address and returns both the page
                // URL and its date.
                var (url, welcomeToDate) = await welcomeTo.GetWelcomeToUrl(Settings.Default.welcomeToDiverOfficeXmlUrl);

                //Show form, if the current version date is newer than the stored latest version date
                //also update the latest version date with the current version date
                if (Settings.Default.latestWelcomeToDate < welcomeToDate)
                {
                    // A newer date forces showWelcomeToForm back to true and saves the date. For
                    // example, if the stored date is older than the fetched one, the form shows
                    // once and the new date is stored. On a later start with the same date, only
                    // the showWelcomeToForm setting decides.
                    Settings.Default.showWelcomeToForm = true;
                    Settings.Default.latestWelcomeToDate = welcomeToDate;
                    Settings.Default.Save();
                }

                if (Settings.Default.showWelcomeToForm)
                {
                    this.ShowFormWelcome(url);
                    m_welcomeToDiverOfficeFormActive = true;
                }
            }
            catch
            {
                // A failure while fetching or showing (network, parsing or UI) leaves the welcome
                // form marked inactive and is otherwise ignored.
                m_welcomeToDiverOfficeFormActive = false;
            }
        }

        #endregion Help

        #region Import

        /// <summary>
        /// Import csv file
        /// The import file will have extra informations that is displayed in the locations settings tab, 
        /// and also the import file will create new locations (monitoring points) if they do not already exists.
        /// </summary>
        private void ImportLocationSettingsFromCsvFile()
        {
            // The dialog opens in the folder of the last import, falling back to the project
            // folder when CheckPathExists is off or the stored folder is empty.
            using (var openFileDialog1 = new OpenFileDialog() { Multiselect = false, InitialDirectory = Settings.Default.importCsvFileFolder })
            {
                if (!openFileDialog1.CheckPathExists || openFileDialog1.InitialDirectory == "")
                {
                    openFileDialog1.InitialDirectory = Utility.GetFolder("ProjectFolder");
                }

                openFileDialog1.Title = AppStrings.appImportMonitoringPointDataFileTitle;
                openFileDialog1.Filter = AppStrings.appDialogTextFiles + "|*.txt;*.csv";
                openFileDialog1.FilterIndex = 1;

                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    var fileName = openFileDialog1.FileName;

                    // The chosen folder is saved to importCsvFileFolder right away. The other
                    // imports share this setting, so they open in the same place next time.
                    Settings.Default.importCsvFileFolder = Path.GetDirectoryName(fileName);
                    Settings.Default.Save();

                    using (FormImportLocationSettings f = new FormImportLocationSettings(fileName))
                    {
                        try
                        {
                            f.ShowDialog();
                        }
                        finally
                        {
                            // The tree is rebuilt in finally, so it reflects any locations the
                            // import created even if the dialog throws.
                            f.Dispose();
                            this.PopulateTreeView();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens a new form to import a Excel,CSV or Text file with Barometric data.
        /// </summary>
        private void ImportExternalBarometricData()
        {
            // Uses the same shared-folder file dialog as the other imports. Afterwards, it
            // reselects the series the baro import reports.
            using (var openFileDialog1 = new OpenFileDialog() { Multiselect = false, InitialDirectory = Settings.Default.importCsvFileFolder })
            {
                if (!openFileDialog1.CheckPathExists || openFileDialog1.InitialDirectory == "")
                {
                    openFileDialog1.InitialDirectory = Utility.GetFolder("ProjectFolder");
                }

                openFileDialog1.Title = AppStrings.appImportBaroDataTitle;
                openFileDialog1.Filter = AppStrings.appDialogTextFiles + "|*.txt;*.csv";
                openFileDialog1.FilterIndex = 1;

                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    var fileName = openFileDialog1.FileName;

                    Settings.Default.importCsvFileFolder = Path.GetDirectoryName(fileName);
                    Settings.Default.Save();

                    FormImportBaroData f = new FormImportBaroData(fileName);

                    try
                    {
                        f.ShowDialog();
                    }
                    finally
                    {
                        // The series ID is read before Dispose. When it is -999, the reselect step
                        // is skipped and only the tree rebuild happens.
                        int dataSeriesID = f.m_dataSeriesId;
                        f.Dispose();
                        PopulateTreeView();

                        if (dataSeriesID != -999)
                        {
                            // The BeforeExpand handler is suppressed while
                            // LoadTimeSeriesForLocation fills the selected location node. The
                            // result becomes the selection and is expanded only if it is not null.
                            m_eventTreeViewBrowserBeforeExpandDisabled = true;
                            this.treeViewBrowser.SelectedNode = LoadTimeSeriesForLocation(dataSeriesID, this.treeViewBrowser.SelectedNode, null);
                            m_eventTreeViewBrowserBeforeExpandDisabled = false;

                            if (this.treeViewBrowser.SelectedNode != null)
                                this.treeViewBrowser.SelectedNode.Expand();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Imports manual measurements
        /// </summary>
        private void ImportManualMeasurements()
        {
            // Uses the same file dialog and folder memory as the other imports, then rebuilds the
            // tree in finally once the manual-measurement import form closes.
            using (var openFileDialog1 = new OpenFileDialog() { Multiselect = false, InitialDirectory = Settings.Default.importCsvFileFolder })
            {
                if (!openFileDialog1.CheckPathExists || openFileDialog1.InitialDirectory == "")
                {
                    openFileDialog1.InitialDirectory = Utility.GetFolder("ProjectFolder");
                }

                openFileDialog1.Title = AppStrings.appImportManualMeasurementsTitle;
                openFileDialog1.Filter = AppStrings.appDialogTextFiles + "|*.txt;*.csv";
                openFileDialog1.FilterIndex = 1;

                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    var fileName = openFileDialog1.FileName;

                    Settings.Default.importCsvFileFolder = Path.GetDirectoryName(fileName);
                    Settings.Default.Save();

                    using (FormImportManualMeasurement f = new FormImportManualMeasurement(fileName))
                    {
                        try
                        {
                            f.ShowDialog();
                        }
                        finally
                        {
                            f.Dispose();
                            PopulateTreeView();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts the configurator executable from the application's base directory with optional
        /// arguments and minimizes this window. The window is restored when the process exits.
        /// </summary>
        private void OpenDGSConfigurator(string arguments = "")
        {
            string dgsLocalExe = string.Empty;

            try
            {
                Process dgsConfiguratorProcess = new Process();

                dgsConfiguratorProcess.StartInfo.FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Diver-Gate(S) Configurator.exe");
                dgsConfiguratorProcess.StartInfo.Arguments = arguments;

                // The window state is captured before minimizing, so the Exited handler can
                // restore exactly that state.
                var currentWindowState = this.WindowState;
                this.WindowState = FormWindowState.Minimized;
                
                // Without EnableRaisingEvents the Exited event is not raised at all.
                dgsConfiguratorProcess.EnableRaisingEvents = true;
                dgsConfiguratorProcess.Exited += (sender, args) =>
                {
                    // Exited runs on a thread-pool thread, so the restore and the disposal are
                    // marshalled to the UI thread with BeginInvoke. This happens only if the
                    // window is still minimized; a window the user has already restored is left
                    // alone.
                    if (this.WindowState == FormWindowState.Minimized)
                    {
                        this.BeginInvoke(new Action(() => { 
                            this.WindowState = currentWindowState;
                            dgsConfiguratorProcess.Dispose();
                            }));
                    }
                };

                dgsConfiguratorProcess.Start();
            }
            catch (Exception exp)
            {
                MessageBox.Show("Failed to launch " + dgsLocalExe + "Exception: \n" + exp.Message + "\n" + exp.StackTrace, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The KNMI import is refused with a warning when the project time type is
        /// LoggerComputerTime.
        /// </summary>
        private void ImportKnmiData()
        {
            if (ProjectController.Instance.CurrentProject.ProjectTimeType == ProjectTimeType.LoggerComputerTime)
            {
                MessageBox.Show(AppStrings.msgKnmiImportWarningProjectTimeCannotBeComputerTime, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            using (var f = new FormImportKNMIBaroData())
            {
                // Only an OK result rebuilds the tree. A DataSeriesId of -1 skips the reselect;
                // otherwise the series is loaded into the selected node with BeforeExpand
                // suppressed, then expanded if it is not null.
                if (f.ShowDialog() == DialogResult.OK)
                {
                    var dataSeriesID = f.DataSeriesId;
                    PopulateTreeView();

                    if (dataSeriesID != -1)
                    {
                        m_eventTreeViewBrowserBeforeExpandDisabled = true;
                        treeViewBrowser.SelectedNode = LoadTimeSeriesForLocation(dataSeriesID, treeViewBrowser.SelectedNode, null);
                        m_eventTreeViewBrowserBeforeExpandDisabled = false;

                        if (treeViewBrowser.SelectedNode != null)
                            treeViewBrowser.SelectedNode.Expand();
                    }
                }
            }
        }
        #endregion Import

        #region Export
        /// <summary>
        /// Exports selected monitoring point information to csv file
        /// </summary>
        private void MonitoringPointsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Writes every location in AllLocationsInCurrentProject to the chosen CSV file, then
            // opens the file's folder. The default file name is the AppStrings prefix, a hyphen
            // and the project name.
            SaveFileDialog myDialog = new SaveFileDialog
            {
                InitialDirectory = ProjectController.Instance.CurrentProject.ProjectFolder
            };

            using (SaveFileDialog saveFileDialog1 = myDialog)
            {
                saveFileDialog1.Title = AppStrings.appExportMonitoringPointsTitle;
                saveFileDialog1.Filter = AppStrings.appExportManualMeasurementsToCsvFile;
                saveFileDialog1.FileName = AppStrings.appMonitoringPoint + "-" + ProjectController.Instance.GetCurrentProjectName();

                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {

                    Location[] locations = LocationController.GetInstance().AllLocationsInCurrentProject;
                    try
                    {
                        ExportLocationData.WriteLocationDataToCsvFileForDiverField(locations, saveFileDialog1.FileName);
                        this.OpenCsvFileFolder(saveFileDialog1.FileName);
                    }
                    catch (System.Exception exp)
                    {
                        // A write failure is shown as a warning; the folder is not opened in that
                        // case.
                        MessageBox.Show(exp.Message, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Passes every location in the project to ExportManualMeasurements, with a file name built
        /// from the AppStrings prefix, a hyphen and the project name.
        /// </summary>
        private void ManualMeasurementsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string fileName = AppStrings.appManualMeasurementOption + "-" + ProjectController.Instance.GetCurrentProjectName();
            Location[] locations = LocationController.GetInstance().AllLocationsInCurrentProject;

            this.ExportManualMeasurements(locations, fileName);
        }

        #endregion Export

        #region View
        /// <summary>
        /// Collapse all descendent nodes of Diver Office folder
        /// </summary>
        private void CollapseAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // CollapseAll also folds the root. Re-expanding the first node keeps the location
            // nodes visible, and it is skipped when the tree is empty.
            treeViewBrowser.CollapseAll();

            //expand first node
            if (treeViewBrowser.Nodes.Count > 0)
            {
                treeViewBrowser.Nodes[0].Expand();
            }
        }

        /// <summary>
        /// Expands all descendent nodes of Diver Office folder
        /// </summary>
        private void ExpandAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The tree is rebuilt first. Then each location node is selected in turn and its time
            // series are loaded, so ExpandAll has every level populated to expand.
            this.PopulateTreeView();

            foreach (TreeNode treeNode in treeViewBrowser.Nodes[0].Nodes)
            {
                treeViewBrowser.SelectedNode = treeNode;
                LoadTimeSeriesForLocation(-1, treeNode, treeNode, true);
            }

            treeViewBrowser.ExpandAll();
        }

        #endregion View
        #region Tools
        private void ToolStripMenuItemRename_Click(object sender, EventArgs e)
        {
            EditProjectName();
        }

        private void DiverMateDiverPocketToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ImportDiverMateAndDiverPocketData();
        }

        #endregion Tools
        #endregion Menu items


        #region User controls events
        /// <summary>
        /// Monitoring point type was changed in edit/new monitoring point form
        /// repopulate the treeview to make sure the change is visible in GUI
        /// </summary>
        private void UserControlLocation_LocationTypeChanged(object sender, EventArgs e)
        {
            this.PopulateTreeViewAndSelectNode(-1);
        }
        #endregion

        #region
        /// <summary>
        /// Acts only on the check, so the CheckedChanged raised by unchecking in the else branch
        /// passes straight through. On Yes, the new language is stored and the application
        /// restarts. On No, the item is unchecked again and CheckOnClick is set. sender must be a
        /// ToolStripMenuItem, because of the casts.
        /// </summary>
        private void MenuItem_CheckedChanged(object sender, EventArgs e)
        {
            if (((ToolStripMenuItem)sender).Checked)
            {
                Language currentLanguage = LanguageController.GetInstance().GetCurrentLanguage();
                Language newLanguage = LanguageController.GetInstance().GetLanguage(((ToolStripMenuItem)sender).Text);

                if (MessageBox.Show(Language.ChangeLanguageMessage(newLanguage, currentLanguage), ResourceManagerWrapper.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    this.UpdateCurrentLanguage(newLanguage);
                    this.RestartApplication();
                }
                else
                {
                    ((ToolStripMenuItem)sender).CheckState = CheckState.Unchecked;
                    ((ToolStripMenuItem)sender).CheckOnClick = true;
                }
            }
        }
        #endregion
        #region toolbar

        private void ToolStripButtonNew_Click(object sender, EventArgs e)
        {
            this.CreateNewProject();
        }

        private void ToolStripButtonOpen_Click(object sender, EventArgs e)
        {
            this.ShowProjectList();
        }

        private void ToolStripButtonData_Click(object sender, EventArgs e)
        {
            this.ShowFormDataFilter(ButtonClicked.Download);
        }

        private void ToolStripButtonDiver_Click(object sender, EventArgs e)
        {
            this.ShowFormDiver(ButtonClicked.Diver);
        }

        /// <summary>
        /// The selected node must be a data-series node whose Tag parses as an int, or Int32.Parse
        /// throws. Its grandparent is passed as the location node after OK; this matches data
        /// series at level 3 and locations at level 1 in TreeViewBrowser_KeyDown.
        /// </summary>
        private void ToolStripMenuItemCompensate_Click(object sender, EventArgs e)
        {
            int dataSeriesID = Int32.Parse(treeViewBrowser.SelectedNode.Tag.ToString());
            List<int> dataSeriesIds = new List<int>();
            dataSeriesIds.Add(dataSeriesID);
            using (FormBarometricCompensation f = new FormBarometricCompensation(dataSeriesIds))
            {
                if (f.ShowDialog() == DialogResult.OK)
                {
                    treeViewBrowser.SelectedNode = LoadTimeSeriesForLocation(dataSeriesID, this.treeViewBrowser.SelectedNode.Parent.Parent, this.treeViewBrowser.SelectedNode);
                }
            }
        }


        /// <summary>
        /// Selects the root node.
        /// </summary>
        private void ToolStripMenuItemProjectSettings_Click(object sender, EventArgs e)
        {
            treeViewBrowser.SelectedNode = treeViewBrowser.Nodes[0];

        }

        /// <summary>
        /// Shows the help for the current context. Any failure is reported with the
        /// help-file-not-found message, and the cursor is reset in finally.
        /// </summary>
        private void ToolStripButtonHelp_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            try
            {
                this.ShowRelatedHelp();
            }
            catch (Exception exp)
            {
                ResourceManagerWrapper.ShowBLCustomError(AppStrings.appMsgHelpFileNotFound, exp);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Same behaviour as the toolbar help button, for the Help menu item.
        /// </summary>
        private void ToolStripMenuItemHelpHelp_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            try
            {
                this.ShowRelatedHelp();
            }
            catch (Exception exp)
            {
                ResourceManagerWrapper.ShowBLCustomError(AppStrings.appMsgHelpFileNotFound, exp);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void ToolStripButtonBarocomp_Click(object sender, EventArgs e)
        {
            ShowFormDataFilter(ButtonClicked.Barocomp);
        }
        #endregion

        #region Tree view
        /// <summary>
        /// Delete, or the keypad's Decimal key, deletes a location at level 1 or a data series at
        /// level 3; other levels ignore it. Ctrl+C copies the root's Text or a location's Name. F2
        /// renames only at the root. F3 and Shift+F3 step through the search hits as in the search
        /// box.
        /// </summary>
        private void TreeViewBrowser_KeyDown(object sender, KeyEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            try
            {
                // The IDs come from the node Tag, so a Tag that does not parse as an int ends up
                // in the general catch.
                if (e.KeyValue == (char)Keys.Delete || e.KeyValue == (char)Keys.Decimal)
                {
                    switch (treeViewBrowser.SelectedNode.Level)
                    {
                        case 1:
                            int locationId = Int32.Parse(treeViewBrowser.SelectedNode.Tag.ToString());
                            this.DeleteLocation(locationId);
                            break;
                        case 3:
                            int dataSeriesId = Int32.Parse(treeViewBrowser.SelectedNode.Tag.ToString());
                            DeleteTimeSeries(dataSeriesId);
                            break;
                    }
                }

                

                if (e.Control && e.KeyCode == Keys.C)
                {
                    //copy selected node to clipboard
                    switch (treeViewBrowser.SelectedNode.Level)
                    {
                        case 0:
                            Clipboard.SetText(treeViewBrowser.SelectedNode.Text);
                            break;
                        case 1:
                            Clipboard.SetText(treeViewBrowser.SelectedNode.Name);
                            break;
                    }
                }

                if (e.KeyCode == Keys.F2)
                {
                    if (treeViewBrowser.SelectedNode.Level == 0)
                    {
                        EditProjectName();
                    }
                }

                if (e.KeyCode == Keys.F3)
                {
                    this.SearchLoopThroughTreeView(this.textBoxSearch.Text, e.Modifiers != Keys.Shift);
                }
            }
            catch (CommunicationException exp)
            {
                // The first catch that matches handles the exception. The specific business types
                // must stay above Exception, which would otherwise catch them first.
                ResourceManagerWrapper.ShowCommunicationError(exp);
            }
            catch (DataBLException exp)
            {
                ResourceManagerWrapper.ShowDBError(exp.Message, exp);
            }
            catch (CustomBLException exp)
            {
                ResourceManagerWrapper.ShowBLCustomError(exp.Message, exp);
            }
            catch (Exception exp)
            {
                ResourceManagerWrapper.ShowCommonError(exp.Message, exp);
            }
            finally
            {
                // The wait cursor is reset in finally, whether the key did anything or failed.
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        private void ToolStripMenuItemPreferencesUnits_Click(object sender, EventArgs e)
        {
            this.ShowFormUnits(sender);
        }

        /// <summary>
        /// Shows the pumping test form as a modal dialog and disposes it in finally, even after an
        /// error.
        /// </summary>
        private void ShowFormPumpTest()
        {
            FormPumpingTest f = new FormPumpingTest();
            try
            {
                f.ShowDialog();
            }
            catch (Exception exp)
            {
                ResourceManagerWrapper.ShowCommonError(exp.Message, exp);
            }
            finally
            {
                f.Dispose();
            }
        }

        private void ToolStripMenuItemViewDiver_Click(object sender, EventArgs e)
        {
            this.ShowFormDiver(ButtonClicked.Diver);
        }

        /// <summary>
        /// After confirmation, the GUI is disabled and the project is deleted on
        /// WorkerDeleteProject. BgSetupWorkerDeleteProject must run before RunWorkerAsync. On
        /// success, the wait cursor and status bar are left as they are set here while the worker
        /// runs.
        /// </summary>
        private void ToolStripMenuItemProjectDelete_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(AppStrings.appMsgDeleteProject
                                , ResourceManagerWrapper.MessageBoxTitle
                                , MessageBoxButtons.YesNo
                                , MessageBoxIcon.Warning
                                , MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                this.Cursor = Cursors.WaitCursor;
                this.EnableGui(false);

                try
                {
                    
                    this.BgSetupWorkerDeleteProject();

                    this.statusbar.Visible = true;
                    this.WorkerDeleteProject.RunWorkerAsync();
                }
                catch (Exception exp)
                {
                    // If setting up or starting the worker fails, the project ID from
                    // GetLastProjectID is loaded again and reopened when LoadProject succeeds. The
                    // status bar and cursor are then reset.
                    ResourceManagerWrapper.ShowCommonError(exp.ToString(), exp);

                    //check if we can load the project we started with
                    ProjectController projectController = ProjectController.Instance;
                    int lastProjectID = ApplicationController.GetInstance().GetLastProjectID();

                    if (projectController.LoadProject(lastProjectID))
                    {
                        this.OpenProject();
                    }

                    this.statusbar.Visible = false;

                    this.Cursor = Cursors.Default;
                }
            }
        }
    }
}
