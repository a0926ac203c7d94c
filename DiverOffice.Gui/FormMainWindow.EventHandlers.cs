/*
 * Handles the main window's menu, toolbar, tree view and drag-and-drop events, mostly by
 * forwarding to helper methods of this partial form class or to singleton controllers in the
 * business layer. The tree view browser is at the center. Its nodes sit at four levels: project
 * (level 0), location (level 1, whose Tag holds the location ID), folder (level 2) and data series
 * (level 3). Handlers get IDs by parsing Tag.ToString() of the selected node or its ancestors.
 * BeforeExpand, MouseClick and AfterSelect share m_clickedNode, m_prevNode,
 * m_forceDiverDataToExpand and m_eventsTreeViewBrowserDisabled to hand a node from one event to
 * the next and to stop reentrant handling while series load. Many handlers catch exceptions and
 * show them through ResourceManagerWrapper, with the business-layer exception types mapped to
 * their own dialogs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Diagnostics;
using DiverOffice.Gui.Controls;
using DiverOffice.BL;
using System.Configuration;
using NLog;

namespace DiverOffice.Gui
{
    /// <summary>
    /// The application's main user form.
    /// </summary>
    public partial class FormMainWindow : Form
    {
        /// <summary>
        /// Creates a new project.
        /// </summary>
        private void ToolStripMenuItemProjectNew_Click(object sender, EventArgs e)
        {
            // All project creation logic lives in CreateNewProject; the menu item only triggers
            // it.
            CreateNewProject();
        }

        /// <summary>
        /// Opens an existing project.
        /// </summary>
        private void ToolStripMenuItemProjectOpen_Click(System.Object sender, EventArgs e)
        {
            ShowProjectList();
        }

        /// <summary>
        /// Lets the user select files to import from.
        /// </summary>
        private void ToolStripMenuItemImportDiverData_Click(System.Object sender, EventArgs e)
        {
            // false selects the normal import path; the example-data menu item passes true to the
            // same method.
            SelectFilesToImport(false);
        }

        /// <summary>
        /// Lets the user select Example Data files to import from.
        /// </summary>
        private void ExampleDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectFilesToImport(true);
        }

        /// <summary>
        /// Opens the data filter form.
        /// </summary>
        private void ToolStripMenuItemViewData_Click(System.Object sender, System.EventArgs e)
        {
            // ButtonClicked.Data tells the filter form which entry point opened it.
            ShowFormDataFilter(ButtonClicked.Data);
        }

        /// <summary>
        /// Show preferences form.
        /// </summary>
        private void ToolStripMenuItemPreferencesComm_Click(object sender, EventArgs e)
        {
            ShowFormCommunication();
        }

        /// <summary>
        /// Opens the same dialog as the communication preferences item, so both menu entries lead
        /// to one form.
        /// </summary>
        private void ToolStripMenuItemPreferencesDiverDxtNetworkSettings_Click(object sender, EventArgs e)
        {
            ShowFormCommunication();
        }

        /// <summary>
        /// Exit the application.
        /// </summary>
        private void ToolStripMenuItemProjectExit_Click(System.Object sender, System.EventArgs e)
        {
            // User settings are saved before closing so that changes made during the session
            // persist even if closing is later interrupted.
            Properties.Settings.Default.Save();
            Close();
        }

        /// <summary>
        /// Show the "About" box.
        /// </summary>
        private void ToolStripMenuItemHelpAbout_Click(System.Object sender, System.EventArgs e)
        {
            using (FormAbout form = new FormAbout())
            {
                try
                {
                    // The form is disposed by the using block whether ShowDialog returns normally
                    // or throws.
                    form.ShowDialog();
                }
                catch (Exception exception)
                {
                    ResourceManagerWrapper.ShowCommonError(exception.Message, exception);
                }
            }
        }

        /// <summary>
        /// Delete data for the selected location.
        /// </summary>
        private void ToolStripMenuItemDeleteLocation_Click(object sender, EventArgs e)
        {
            try
            {
                // Only location nodes (level 1) carry a location ID in their Tag; on any other
                // level the click does nothing.
                if (treeViewBrowser.SelectedNode.Level == 1)
                {
                    int locationID = int.Parse(treeViewBrowser.SelectedNode.Tag.ToString());
                    DeleteLocation(locationID);
                }
            }
            catch (CustomBLException ex)
            {
                // Business-layer custom errors, database errors and all other exceptions each get
                // their own dialog; the general catch must stay last so it does not hide the
                // specific ones.
                ResourceManagerWrapper.ShowBLCustomError(ex.Message, ex);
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

        private void TreeViewBrowser_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // The wait cursor is restored in the finally block, so it is reset even when
                // loading or parsing throws.
                this.Cursor = Cursors.WaitCursor;

                // Select the clicked node
                TreeNode nodeAtCoords = treeViewBrowser.GetNodeAt(e.X, e.Y);

                // Only do it ones because _MouseClick and _AfterSelect have diffrent sequences on right clicked context menu
                if (m_clickedNode != null)
                {
                    // A node stored by BeforeExpand wins over the hit test, so a click on an
                    // expand glyph acts on the node that was expanded.
                    nodeAtCoords = m_clickedNode;
                }
                else
                {
                    // m_prevNode remembers the selection before this click changes it; it is only
                    // taken here when no node was handed over by BeforeExpand, which records it
                    // itself.
                    m_prevNode = treeViewBrowser.SelectedNode;
                }

                if (nodeAtCoords != null)
                {
                    // Setting SelectedNode here raises AfterSelect, which shows the node's panel
                    // because events are not yet disabled at this point.
                    treeViewBrowser.SelectedNode = nodeAtCoords;
                }

                switch (treeViewBrowser.SelectedNode.Level)
                {
                    case 0:

                        if (e.Button == MouseButtons.Right)
                        {
                            // On the project node, only a right click does anything: it opens the
                            // project context menu at the mouse position.
                            contextMenuStripProject.Show(treeViewBrowser, new System.Drawing.Point(e.X, e.Y));
                        }
                        break;

                    case 1:
                        if (e.Button == MouseButtons.Right)
                        {
                            // The location ID is parsed only for the right-click menu; the loading
                            // below uses the node itself.
                            int locationID = int.Parse(treeViewBrowser.SelectedNode.Tag.ToString());
                            // A null License makes the ?. expression null, and null == true is
                            // false, so without a license the item's visibility is left as it was.
                            if (ApplicationController.License?.EnableSetDefaultBarometricCompensationOptions == true)
                            {
                                // The item is shown only for locations that IsBaroOrFlowman
                                // accepts, because it makes the selected location the barometer
                                // for all others.
                                contextMenuStripLocationSetting.Items["setAsBaroForAllToolStripMenuItem"].Visible = UserControlLocation.IsBaroOrFlowman(locationID);
                            }
                            contextMenuStripLocationSetting.Show(treeViewBrowser, new System.Drawing.Point(e.X, e.Y));
                        }

                        // While this flag is set, AfterSelect and BeforeExpand return at once, so
                        // selections and expansions caused by loading do not run their handlers
                        // again.
                        m_eventsTreeViewBrowserDisabled = true;

                        FindNodeInTree(nodeAtCoords, AppStrings.appTreeNodeDataSeries);

                        // m_forceDiverDataToExpand is true only when BeforeExpand ran just before
                        // this click, so a plain click and an expand click load the location
                        // differently.
                        LoadTimeSeriesForLocation(-1, nodeAtCoords, nodeAtCoords, m_forceDiverDataToExpand);

                        break;

                    case 2:

                        // Only a left click on the data-series folder updates its image, which
                        // follows whether the folder is currently expanded.
                        if (e.Button == MouseButtons.Left && treeViewBrowser.SelectedNode.Text.Equals(AppStrings.appTreeNodeDataSeries))
                        {
                            SetDataSeriesTreeViewNodeImage(treeViewBrowser.SelectedNode, treeViewBrowser.SelectedNode.IsExpanded);
                        }

                        if (e.Button == MouseButtons.Right)
                        {
                            if (treeViewBrowser.SelectedNode.Text.Equals(AppStrings.appTreeNodeManualMeasurement))
                            {
                                contextMenuStripManualMeas.Show(treeViewBrowser, new System.Drawing.Point(e.X, e.Y));
                                // On a folder node the location is the parent, so its Tag gives
                                // the location ID.
                                int locationID = int.Parse(treeViewBrowser.SelectedNode.Parent.Tag.ToString());
                                // Export is offered only when the location has at least one manual
                                // measurement; with zero the item is disabled.
                                exportToFileToolStripMenuItem.Enabled = ManualMeasurementController.GetInstance().GetNumberOfManualMeasurements(locationID) > 0;
                            }
                            else if (treeViewBrowser.SelectedNode.Text.Equals(AppStrings.appTreeNodeDataSeries))
                            {
                                contextMenuDataFolder.Show(treeViewBrowser, new System.Drawing.Point(e.X, e.Y));
                                // GetNodeCount(false) counts only direct children, so merging is
                                // enabled only with two or more series in the folder; for example
                                // 2 series enable it and 1 disables it.
                                if (treeViewBrowser.SelectedNode.GetNodeCount(false) > 1)
                                {
                                    contextMenuDataFolder.Items["mergeLocationTimeSeriesToolStripMenuItem"].Enabled = true;
                                }
                                else
                                {
                                    contextMenuDataFolder.Items["mergeLocationTimeSeriesToolStripMenuItem"].Enabled = false;
                                }
                            }
                        }
                        break;

                    case 3:
                        if (e.Button == MouseButtons.Right)
                        {
                            // The menu object is reused between clicks, so the first item is made
                            // visible again each time before it may be hidden for this location.
                            contextMenuStripDataSeries.Items[0].Visible = true;
                            // A series node sits two levels below its location, so the
                            // grandparent's Tag holds the location ID.
                            int locationID = int.Parse(treeViewBrowser.SelectedNode.Parent.Parent.Tag.ToString());
                            if (UserControlLocation.IsBaroOrFlowman(locationID))
                            {
                                contextMenuStripDataSeries.Items[0].Visible = false;
                            }
                            contextMenuStripDataSeries.Show(treeViewBrowser, new System.Drawing.Point(e.X, e.Y));
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing selected node or a Tag that does not parse, is
                // reported here rather than thrown out of the event.
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                // Enable right click manu
                m_clickedNode = null;
                m_forceDiverDataToExpand = false;
                m_eventsTreeViewBrowserDisabled = false;
                // Focus goes back to the tree after context menus and loading, so keyboard
                // navigation continues there.
                treeViewBrowser.Focus();

                this.Cursor = Cursors.Default;
            }
        }

        private void TreeViewBrowser_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Label is null when the user leaves the edit without changing the text; then nothing
            // is done.
            if (null != e.Label)
            {
                // Cancelling stops the tree from applying the raw label itself, because the code
                // below sets a trimmed and shortened text instead.
                e.CancelEdit = true;

                // TrimEnd with an empty array removes trailing white space, so a name made only of
                // spaces counts as empty.
                if (e.Label.TrimEnd(Array.Empty<char>()).Length > 0)
                {
                    string label = e.Label.TrimEnd(Array.Empty<char>());
                    // Names are cut to at most 100 characters; for example a 120-character entry
                    // keeps its first 100.
                    label = label.Length <= 100 ? label : label.Substring(0, 100);

                    // The project is renamed only when the new label differs from the current
                    // project name, so confirming an unchanged name does no work.
                    if (label != ProjectController.Instance.CurrentProject.ProjectName)
                    {
                        if (!RenameProject(label))
                        {
                            // A failed rename reopens the editor so the user can enter another
                            // name.
                            e.Node.BeginEdit();
                        }
                    }
                    e.Node.Text = label;
                    // Label editing is turned off again once a label has been accepted.
                    treeViewBrowser.LabelEdit = false;
                }
                else
                {
                    // A blank name is rejected by reopening the editor instead of being applied.
                    e.Node.BeginEdit();
                }
            }
        }

        private void TreeViewBrowser_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Expansions caused while a load runs, or while expand handling is switched off by its
            // own flag, are ignored to avoid loading the same location again.
            if (m_eventsTreeViewBrowserDisabled || m_eventTreeViewBrowserBeforeExpandDisabled)
            {
                return;
            }

            m_prevNode = treeViewBrowser.SelectedNode;
            // Stores the node for the MouseClick that follows a mouse expand, so that handler uses
            // the expanded node instead of hit-testing again.
            m_clickedNode = e.Node;
            // This flag is passed to LoadTimeSeriesForLocation, here and in the MouseClick that
            // may follow, to load the location in expand mode.
            m_forceDiverDataToExpand = true;

            // Expanding a location loads its series first, with selection events suppressed, so
            // the node's children are filled before the tree shows them.
            if (e.Node.Level == 1)
            {
                m_eventsTreeViewBrowserDisabled = true;

                LoadTimeSeriesForLocation(-1, m_clickedNode, m_clickedNode, m_forceDiverDataToExpand);

                m_eventsTreeViewBrowserDisabled = false;
                // The expanded node is selected afterwards because events were off during the
                // load, which leaves the selection unchanged.
                treeViewBrowser.SelectedNode = m_clickedNode;
                treeViewBrowser.Focus();
            }
            else if (e.Node.Text == AppStrings.appTreeNodeDataSeries)
            {
                // Expanding the data-series folder only selects it; its children are already in
                // place.
                treeViewBrowser.SelectedNode = m_clickedNode;
                treeViewBrowser.Focus();
            }

            // An expand from the keyboard or from code has no MouseClick to follow, so nothing is
            // kept for one; else the next click would act on this node instead of the clicked one.
            if (MouseButtons == MouseButtons.None)
            {
                m_clickedNode = null;
                m_forceDiverDataToExpand = false;
            }
        }

        private void TreeViewBrowser_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // A set flag means the selection is changing during a load or a programmatic update,
            // and the panel must not be rebuilt for each intermediate node.
            if (m_eventsTreeViewBrowserDisabled)
            {
                return;
            }

            ShowUserControlPanel(this, e);
        }

        /// <summary>
        /// Show settings for pump tests.
        /// </summary>
        private void ToolStripMenuItemPreferencesPumpTests_Click(object sender, EventArgs e)
        {
            ShowFormPumpTest();
        }

        private void ToolStripMenuItemExport_Click(System.Object sender, System.EventArgs e)
        {
            // Without at least one chosen export file type, the export would produce nothing, so
            // the user is told and the dialog is not opened.
            if (!ProjectController.Instance.AtLeastOneExportFileTypeSelected())
            {
                MessageBox.Show(AppStrings.appMsgExportSelectExportFileType, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }

            // The Tag is parsed and passed to GetDataSeries, whose start and end times seed the
            // export date range.
            int locationId = int.Parse(treeViewBrowser.SelectedNode.Tag.ToString());
            DataSeries dataSeries = DataController.GetInstance().GetDataSeries(locationId);
            ExportController.Instance.Settings.DateTimeFrom = dataSeries.Settings.StartTime;
            ExportController.Instance.Settings.DateTimeTo = dataSeries.Settings.EndTime;
            // The export folder is set from the current project each time, so the dialog opens
            // with that project's folder.
            ExportController.Instance.Settings.ExportFolder = ProjectController.Instance.GetExportFolderName();

            using (FormExportSetting form = new FormExportSetting(ExportController.Instance.Settings))
            {
                try
                {
                    // Cancelling the settings dialog ends the export before any data is written.
                    if (form.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    // A single row is built from the grandparent's text, the node's text and its
                    // Tag, which FormExportData receives as its tree node data.
                    string[,] strMenuData = new string[,]
                        {{treeViewBrowser.SelectedNode.Parent.Parent.Text, treeViewBrowser.SelectedNode.Text, treeViewBrowser.SelectedNode.Tag.ToString()}};

                    FormExportData dataExportformProgress = new FormExportData(
                        leftTreeNodes:                  strMenuData,
                        entriesPerLocation:             1,
                        locationIteratorInTreeNodeText: 3,
                        exportSettings:                 ExportController.Instance.Settings);

                    dataExportformProgress.ShowDialog();
                    // The progress form is disposed right after its modal run because it is not in
                    // a using block.
                    dataExportformProgress.Dispose();
                }
                catch (Exception ex)
                {
                    ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Delete data for the selected raw data series.
        /// </summary>
        private void ToolStripMenuItemDelete_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The Tag of the selected series node is parsed as its data series ID; a parse
                // failure is shown as a common error.
                int dataSeriesID = int.Parse(treeViewBrowser.SelectedNode.Tag.ToString());
                DeleteTimeSeries(dataSeriesID);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
        }

        private void DeleteTimeSeries(int dataSeriesID)
        {
            // Nothing is deleted unless the user confirms with OK.
            if (DialogResult.OK == MessageBox.Show(AppStrings.appMsgDeleteTreeViewNode, ResourceManagerWrapper.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1))
            {
                this.Cursor = Cursors.WaitCursor;
                // The GUI is disabled for the length of the delete so no other tree action can run
                // during it, and enabled again even when the delete throws.
                EnableGui(false);

                try
                {
                    // The tree node is removed only when the controller reports success, so the
                    // tree and the stored data stay in step.
                    if (DataController.GetInstance().DeleteDataSeries(dataSeriesID))
                    {
                        // The parent folder is read before Remove, since afterwards the removed
                        // node is no longer in the tree.
                        TreeNode dataSeriesFolderNode = treeViewBrowser.SelectedNode.Parent;
                        treeViewBrowser.SelectedNode.Remove();
                        // Mono selects no other node, which would leave the deleted series on view.
                        treeViewBrowser.SelectedNode = treeViewBrowser.SelectedNode ?? dataSeriesFolderNode;
                    }
                }
                finally
                {
                    EnableGui(true);
                    this.Cursor = Cursors.Default;
                }
            }
        }

        private void SearchForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The wait cursor is reset in finally even if starting the browser fails.
            this.Cursor = Cursors.WaitCursor;

            try
            {
                string baseurl = Properties.Settings.Default.link_to_update_available_website;
                // Spaces become '+' so the values can go in a URL query; for example a product
                // version "1.2 beta" is sent as "version=1.2+beta".
                string productname = "productname=" + Application.ProductName.Replace(' ', '+');
                string version = "version=" + Application.ProductVersion.Replace(' ', '+');
                string serialnumber = "serialnumber=0";
                string parameters = "?" + productname + "&" + version + "&" + serialnumber;

                // Process.Start hands the full URL to the system's default handler.
                Process.Start(baseurl + parameters);
            }
            catch (Exception exception)
            {
                // Failures are shown with a plain message box, not the shared error dialog.
                MessageBox.Show(exception.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void NameAscendingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The chosen sort order is stored first, because PopulateTreeView reads it when
            // rebuilding the tree.
            m_treeViewSortOrder = TreeViewSortOrder.NameAsc;

            PopulateTreeView();
            // Called after the rebuild so it works on the new nodes.
            SearchTreeviewNode();
        }

        private void NameDescendingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same steps as the ascending item, with the reverse name order.
            m_treeViewSortOrder = TreeViewSortOrder.NameDesc;

            PopulateTreeView();
            SearchTreeviewNode();
        }

        private void DiverFieldSequenceNumberToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same steps as the name sorts, ordered by sequence number.
            m_treeViewSortOrder = TreeViewSortOrder.SequenceNo;

            PopulateTreeView();
            SearchTreeviewNode();
        }

        private void ToolStripButtonDiverGate_Click(object sender, EventArgs e)
        {
            ShowFormDiverGate();
        }

        private void ToolStripMenuItemDiverGateSettings_Click(object sender, EventArgs e)
        {
            ShowFormDiverGateSettings();
        }

        // Setting this FormWindowState to Normal if it is minimized. Then send this window in fron of other wondows

        private async void ToolStripMenuItemWelcomeToDiverOffice_Click(object sender, EventArgs e)
        {
            try
            {
                // The flag says whether the welcome form is already open; if it is, no new content
                // is fetched and the existing window is raised instead.
                if (!m_welcomeToDiverOfficeFormActive)
                {
                    WelcomeTo welcomeToDiverOffice = new WelcomeTo();

                    // The URL comes from user settings; the first item of the returned tuple is
                    // what the form shows.
                    var result = await welcomeToDiverOffice.GetWelcomeToUrl(Properties.Settings.Default.welcomeToDiverOfficeXmlUrl);
                   
                    ShowFormWelcome(result.Item1);
              
                }          
                else
                {
                    WelcomeToForm.WindowState = FormWindowState.Normal;
                    WelcomeToForm.BringToFront();
                    WelcomeToForm.Activate();
                }
            }
            catch (Exception ex)
            {
                // This handler is async void, so exceptions must be caught here; they are only
                // logged, and no dialog is shown.
                nLogger.Error(ex);
            }

        }

        private void FormMainWindow_DragDrop(object sender, DragEventArgs e)
        {
            // For FileDrop data, GetData returns the dropped file paths as a string array.
            string[] filePaths = (string[])e.Data.GetData(DataFormats.FileDrop);
            ImportDatMonFiles(filePaths);
        }

        private void FormMainWindow_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Only file drops get the Copy effect; other data keeps its current effect and so
                // is not accepted here.
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void DiverGateSDiagnosticToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (DiverOffice.Gui.Diagnostics.DiverGateS.FormDiverGateSDiagnostics form = new DiverOffice.Gui.Diagnostics.DiverGateS.FormDiverGateSDiagnostics())
            {
                // The diagnostics form is modal and disposed by the using block when it closes.
                form.ShowDialog();
            }
        }



        private void ToolStripMenuItemImportLocationSettings_Click(object sender, EventArgs e)
        {
            ImportLocationSettingsFromCsvFile();           
        }

        private void ToolStripMenuItemImportBaroData_Click(object sender, EventArgs e)
        {
            ImportExternalBarometricData();
        }

        private void ToolStripMenuItemManualMeasurements_Click(object sender, EventArgs e)
        {
            ImportManualMeasurements();
        }

        private void ToolStripMenuItemKNMIData_Click(object sender, EventArgs e)
        {
            ImportKnmiData();
        }

        private void ToolStripMenuItemDGSConfigurator_Click(object sender, EventArgs e)
        {
            // The temporary project's folder is passed as the configurator's argument.
            OpenDGSConfigurator(ProjectController.Instance.TempProject.ProjectFolder);    
        }

        private void ToolStripMenuItemDGSGSMRadioBandConfigurator_Click(object sender, EventArgs e)
        {
            // The same configurator is opened with "-GsmRadioBand, " in front of the folder, so it
            // starts in its radio band mode.
            OpenDGSConfigurator("-GsmRadioBand, " + ProjectController.Instance.TempProject.ProjectFolder);
        }

        private void DXTInclusionListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var form = new FormDiverDxtNetworkSettings())
            {
                try
                {
                    // Index 2 opens the network settings dialog on its third tab.
                    form.TabControlNetwork.SelectedIndex = 2;
                    form.ShowDialog();
                }
                catch (Exception exception)
                {
                    ResourceManagerWrapper.ShowCommonError(exception.Message, exception);
                }
            }
        }

        private void DXTNetworksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var form = new FormDiverDxtNetworkSettings())
            {
                try
                {
                    // Index 1 opens the same dialog on its second tab.
                    form.TabControlNetwork.SelectedIndex = 1;
                    form.ShowDialog();
                }
                catch (Exception exception)
                {
                    ResourceManagerWrapper.ShowCommonError(exception.Message, exception);
                }
            }
        }

        private void ScanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormDiverGate();
        }

        private void DownloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            var form = new FormDownLoadDiverHubProject();
            // The form is told the current project name before it is shown.
            form.CurrentProject = ProjectController.Instance.CurrentProject.ProjectName;
            try
            {
                form.ShowDialog();

                // Yes leads to rebuilding the tree for the current project, OK to reopening the
                // project; any other result changes nothing.
                if (form.DialogResult == DialogResult.Yes)
                {
                    PopulateTreeView();
                    UserControlProjectEditor.SetVisibilityAndNameDiverHubProject();
                }
                else
                    if (form.DialogResult == DialogResult.OK)
                {
                    OpenProject();
                    UserControlProjectEditor.SetVisibilityAndNameDiverHubProject();
                }
            }
            catch (CustomBLException ex)
            {
                ResourceManagerWrapper.ShowBLCustomError(ex.Message, ex);
            }
            catch (DataBLException ex)
            {
                ResourceManagerWrapper.ShowDBError(ex.Message, ex);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                // The form is disposed in finally because it is not in a using block, and the
                // cursor is reset there as well.
                form.Dispose();
                this.Cursor = Cursors.Default;
            }
        }

        private void UploadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // The whole project is offered for upload, its series split as the data filter does.
            var suitable = new List<Tuple<int, string>>();
            var notSuitable = new List<Tuple<int, string>>();
            // The wait cursor is already set, so it shows while every series of every location is
            // checked here.
            foreach (Location location in LocationController.GetInstance().AllLocationsInCurrentProject)
            {
                string[,] dataSeries = DataController.GetInstance().GetDataSeriesOnLocation(location.ID);
                for (int i = 0; i < dataSeries.GetLength(0); i++)
                {
                    // Column 0 of each row from GetDataSeriesOnLocation holds the series ID.
                    int dataSeriesId = int.Parse(dataSeries[i, 0]);
                    (DataController.GetInstance().IsDataSerieSuitableForUpload(dataSeriesId) ? suitable : notSuitable).Add(Tuple.Create(dataSeriesId, location.Name));
                }
            }
            // Each ID is paired with its location name, so the form can show where a series
            // belongs.
            var form = new FormUploadToDiverHUB(suitable, notSuitable);
            try
            {
                form.ShowDialog();
            }
            catch (CustomBLException ex)
            {
                ResourceManagerWrapper.ShowBLCustomError(ex.Message, ex);
            }
            catch (DataBLException ex)
            {
                ResourceManagerWrapper.ShowDBError(ex.Message, ex);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                form.Dispose();
                this.Cursor = Cursors.Default;
            }
        }

        private void ExportDiverSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var fileDialogExport = new SaveFileDialog() { InitialDirectory = ProjectController.Instance.CurrentProject.ProjectFolder })
            {
                fileDialogExport.Title = AppStrings.appExportDiverSetings;
                fileDialogExport.Filter = AppStrings.appExportManualMeasurementsToCsvFile;
                // The suggested file name joins the dialog title text and the current project name
                // with a hyphen.
                fileDialogExport.FileName = AppStrings.appExportDiverSetings + "-" + ProjectController.Instance.GetCurrentProjectName();
                if (fileDialogExport.ShowDialog() == DialogResult.OK)
                {
                    //determine all locations and export as one CSV file
                    //only current project is supported
                    var locations = LocationController.GetInstance().AllLocationsInCurrentProject.ToList();

                    var loggerSettings =  new List<LocationLoggerSettings>();
                    foreach (var location in locations)
                    {
                        LocationLoggerSettings locationLoggerSetting = DiverOffice.BL.LocationController.GetInstance().GetLocationLoggerSettings(location.ID);
                        // LocationId is set on each settings object so that every row in the file
                        // can be matched to its location.
                        locationLoggerSetting.LocationId = location.ID;
                        loggerSettings.Add(locationLoggerSetting);
                    }

                    try
                    {
                        ExportLoggerSettings.WriteDiverSettingsPerLocation(locations, loggerSettings, fileDialogExport.FileName);
                        // The folder holding the file is opened only after the write succeeds.
                        OpenCsvFileFolder(fileDialogExport.FileName);
                    }
                    catch (Exception ex)
                    {
                        // Write failures are shown as a warning, and the dialog has already
                        // closed.
                        MessageBox.Show(ex.Message, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        private void ToolStripMain_DoubleClick(object sender, EventArgs e)
        {
            // Both Shift and Ctrl must be held during the double-click; Shift alone, for example,
            // does nothing.
            if (((Control.ModifierKeys & Keys.Shift) != 0) && ((Control.ModifierKeys & Keys.Control) != 0))
            {
                // The window leaves maximized or minimized state first, so that the fixed 1000 by
                // 625 size takes effect.
                this.WindowState = FormWindowState.Normal;
                this.Width = 1000;
                this.Height = 625;
            }
        }

        private void ToolStripDropDownButtonCancel_Click(object sender, EventArgs e)
        {
            // Signals the token source held by the form; operations that watch its token can then
            // stop.
            m_cancellationTokenSource.Cancel();
        }

        private void LogFileFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The log path is a fixed Logs subfolder under the local application data
                // directory.
                string logFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Path.Combine("DiverOffice", "Logs"));
                HelpManager.Open(logFolder);
            }
            catch (Exception ex)
            {
                // A failure to open the folder is only logged; the user sees nothing.
                nLogger.Error("Could not open Log File Folder", ex);
            }
        }

        private void SetAsBaroForAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int locationId = int.Parse(treeViewBrowser.SelectedNode.Tag.ToString());
            string locationName = LocationController.GetInstance().GetLocation(locationId).Name;

            if (MessageBox.Show($"Set '{locationName}' as the barometer for all regular monitoring points?",
                ResourceManagerWrapper.MessageBoxTitle,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                // After confirmation, ApplyBaroToAllRegularLocations links the selected location
                // to all regular locations as their barometer.
                LocationController.GetInstance().ApplyBaroToAllRegularLocations(locationId);
            }
        }

        private void DatabaseFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The database folder named by the program's .config (DatabaseFolder).
                string logFolder = Utility.GetFolder("DatabaseFolder");
                // As with the log folder, a failure here is logged but not shown to the user.
                HelpManager.Open(logFolder);
            }
            catch (Exception ex)
            {
                nLogger.Error("Could not open Database File Folder", ex);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components; it is disposed only on an explicit
            // Dispose, not when called from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
