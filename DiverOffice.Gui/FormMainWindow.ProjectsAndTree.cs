/*
 * Runs the main window's startup, opens or creates the current project and keeps the project tree,
 * the data series under each location, the version update notice, project deletion, Diver reading
 * and data file import in step with it. At load, RestorePreviousWindowSettings runs first.
 * OpenOrCreateProject then repeats until a project exists, and OpenProject enables the controls
 * and rebuilds the tree through PopulateTreeView. Later actions (project list, Diver dialog,
 * import, tree refresh) rebuild the tree the same way. LoadTimeSeriesForLocation then fills a
 * location's data series folder and returns the node to select. Rebuilt nodes are new objects, so
 * nodes are found again by their text with FindNodeInTree. m_eventsTreeViewBrowserDisabled is
 * raised while the tree is rebuilt and lowered afterwards, and the AskUserDiverTypeId handler is
 * detached during an import and attached again when it ends.
 */
using DiverOffice.BL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Draretor.CalibrationCertificate;
using DiverOffice.Gui.Properties;
using Draretor.DiverOffice.License;

namespace DiverOffice.Gui
{
    /// <summary>
    /// Diver-Office main window.
    /// </summary>
    public partial class FormMainWindow : Form
    {
        /// <summary>
        /// Uppdaterar det aktuella språket.
        /// </summary>
        /// <param name="language"></param>
        private void UpdateCurrentLanguage(BL.Language language)
        {
            // The language is changed by its id through the shared controller instance. A false
            // return is only reported to the user in a warning box; nothing else is undone or
            // retried here.
            LanguageController languageController = LanguageController.GetInstance();

            if (!languageController.UpdateCurrentLanguage(language.Id))
            {
                MessageBox.Show(AppStrings.appChangeLanguageError,
                    ResourceManagerWrapper.MessageBoxTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }

        #region Utility-functions, should perhaps be moved to helper class.

        /// <summary>
        /// Applies the resources stored under each control's Name, first to the given control and
        /// then depth-first to every child, so one call on a form localizes its whole control tree.
        /// </summary>
        private void ApplyResources(
            System.ComponentModel.ComponentResourceManager resources, System.Windows.Forms.Control control)
        {
            // Language support; Make the children localizable.
            resources.ApplyResources(control, control.Name);
            foreach (Control childControl in control.Controls)
            {
                this.ApplyResources(resources, childControl);
            }
        }

        /// <summary>
        /// Each check looks at the application's base directory when it is called. The example data
        /// item is hidden when the Examples folder is absent, and both configurator menu items are
        /// hidden when the configurator executable is absent. Nothing in this code makes them
        /// visible again.
        /// </summary>
        private void RemoveMenuItemsForNotInstalledItems()
        {
            // Ta bort Examples om mappen saknas
            if (!Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Examples")))
            {
                this.exampleDataToolStripMenuItem.Visible = false;
            }

            // Test om Diver-Gate(S) Configurator.exe finns i vår AppDomain
            if (!System.IO.File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Diver-Gate(S) Configurator.exe")))
            {
                this.configuatorToolStripMenuItem.Visible = false;
                this.diverGateSToolStripMenuItem.Visible = false;
            }
        }

        /// <summary>
        /// Creates and shows the dialog for creating a new project.
        /// </summary>
        private void CreateNewProject()
        {
            // The dialog is disposed by the using block. The project is opened only on OK; on
            // Cancel nothing is opened, which is why OpenOrCreateProject checks the database again
            // after calling this.
            using (var newProjectNameDialog = new FormNewProjectName())
            {
                if (newProjectNameDialog.ShowDialog() == DialogResult.OK)//Avvaktar på "OK" eller "Cancel"
                {
                    OpenProject();
                }
            }
        }
        #endregion

        /// <summary>
        /// Form load function.
        /// </summary>
        private void FormMainWindow_Load()
        {
            try
            {
                // Only restore last layout when bigger than 600px, which is the minimum allowed.
                this.RestorePreviousWindowSettings();

                // Setup main.
                defaultBaroCompensationOptionsToolStripMenuItem.Visible = ApplicationController.License?.EnableSetDefaultBarometricCompensationOptions ?? false;
                // A missing license (null) hides both license-gated menu items, because of the "??
                // false" fallback.
                exportDiverSettingsToolStripMenuItem.Visible = ApplicationController.License?.EnableExportDiverSettings ?? false;
                ResizeToolStripButtons();

                // Initialize logger user control until language change problem is fixed.
                UserControlLoggerSettings.Initialize();

                // Set the default cursor.
                Cursor.Current = Cursors.Default;
                // Project-dependent controls start disabled; OpenProject enables them again once a
                // project has been opened.
                ChangeGuiControls(false);

                // OpenOrCreateProject returns false only when there is still no project after the
                // creation dialog, so the user is asked again until at least one project exists in
                // the database.
                do
                {
                } while (!OpenOrCreateProject());

                // Hook up event handler for asking for unknown diver types at import.
                IncompleteDataController.GetInstance().AskUserDiverTypeId += this.IncompleteDataController_AskForTypeId;

                // From here on the window is notified when the location editor changes a
                // location's type.
                UserControlLocation.LocationTypeChanged += this.UserControlLocation_LocationTypeChanged;

                // Stäng startskärm    
                var LoadStart = new Thread(this.CloseSplash);
                // The splash screen is closed from a separate thread, so this method does not wait
                // for it.
                LoadStart.Start();

                // Activate this main window to be on top.
                this.Activate();

                // CheckLatestVersion is async void: it returns at its first await that does not
                // finish at once, so the welcome form and the remaining steps may run before any
                // update dialog appears.
                this.CheckLatestVersion(Settings.Default.diverOfficeUpdatesXml);
                ShowWelcomeFormAtStartup();
                bool enableDI8xxSpecial = ApplicationController.License?.EnableDI8xxSpecial ?? false;
                // Without a license the special mode is switched off, because the flag falls back
                // to false.
                ApplicationController.GetInstance().ActivateTDDiver21Special(enableDI8xxSpecial);
            }
            catch (UnauthorizedAccessException err)
            {
                // This is the only handler that closes the main window. The others show an error
                // and leave the window open. The HResult is logged in decimal and in hex; X2 pads
                // to at least two digits, and a negative HResult prints as all eight digits of its
                // two's-complement form.
                nLogger.Error($"FormMainWindow_Load() UnauthorizedAccessException {err.GetBaseException().HResult} " +
                    $"(0x{err.GetBaseException().HResult:X2})", err);
                ResourceManagerWrapper.ShowCommonError(err.Message);
                this.Close();
                return;
            }
            catch (CommunicationException err)
            {
                // Communication errors go to the communication error dialog with the whole
                // exception, so it can show more than the message.
                nLogger.Error($"FormMainWindow_Load() CommunicationException {err.GetBaseException().HResult} " +
                    $"(0x{err.GetBaseException().HResult:X2}): {err.Message}", err);
                ResourceManagerWrapper.ShowCommunicationError(err);
            }
            catch (DataBLException err)
            {
                nLogger.Error($"FormMainWindow_Load() DataBLException {err.GetBaseException().HResult} " +
                    $"(0x{err.GetBaseException().HResult:X2}): {err.Message}", err);
                // Database-layer errors go to the database error dialog, which gets the HResult
                // and message text plus the exception.
                ResourceManagerWrapper.ShowDBError($"DataBLException {err.GetBaseException().HResult}: {err.Message}", err);
            }
            catch (CustomBLException err)
            {
                nLogger.Error($"FormMainWindow_Load() CustomBLException {err.GetBaseException().HResult} " +
                    $"(0x{err.GetBaseException().HResult:X2}): {err.Message}", err);
                // Business-layer custom errors go to their own dialog, with the same HResult and
                // message text used in the log line.
                ResourceManagerWrapper.ShowBLCustomError($"CustomBLException {err.GetBaseException().HResult}: {err.Message}",
                    err);
            }
            catch (Exception err)
            {
                nLogger.Error($"FormMainWindow_Load() Exception {err.GetBaseException().HResult} "
                    + $"({err.GetBaseException().HResult:X2}): {err.Message}", err);

                // Any other exception is reported through the common error dialog with its base
                // HResult and message.
                ResourceManagerWrapper.ShowCommonError(string.Format("Exception {0}: {1}",
                    err.GetBaseException().HResult, err.Message), err);
            }
            finally
            {
                // Runs whatever happens above, so the arrow cursor is always restored, including
                // after the window has been closed by the access handler.
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Opens last used or creates new project if there is no projects.
        /// </summary>
        /// <returns></returns>
        private bool OpenOrCreateProject()
        {
            // When the database has no project, the creation dialog is shown and the database is
            // checked again. The method returns false, after a warning, only when the user still
            // has not created one.
            ProjectController pc = ProjectController.Instance;
            if (pc.IsNoProjectInDB())
            {
                CreateNewProject();

                if (pc.IsNoProjectInDB())
                {
                    MessageBox.Show(AppStrings.msgProjectCreate,
                    ResourceManagerWrapper.ApplicationTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return false;
                }

                return true;
            }

            // Otherwise the project that was last in use is loaded by its stored ID. The method
            // returns true even if LoadProject fails, so the startup loop ends, but OpenProject is
            // then skipped and the controls stay disabled.
            int lastProjectID = ApplicationController.GetInstance().GetLastProjectID();

            // Öppna det projekt som var aktuellt när programmet stängdes
            if (pc.LoadProject(lastProjectID))
            {
                OpenProject();
            }

            return true;
        }

        /// <summary>
        /// A saved maximized state wins. Otherwise the saved bounds are used only if they intersect
        /// the working area of at least one current screen, so a position saved on a screen that is
        /// now gone is ignored. When neither applies, the form keeps its designer start position
        /// and size.
        /// </summary>
        private void RestorePreviousWindowSettings()
        {
            if (Settings.Default.DiverOfficeMaximized)
            {
                WindowState = FormWindowState.Maximized;
            }
            else if (Screen.AllScreens.Any(screen =>
                screen.WorkingArea.IntersectsWith(Settings.Default.DiverOfficePositionOnScreen)))
            {
                StartPosition = FormStartPosition.Manual;
                this.DesktopBounds = Settings.Default.DiverOfficePositionOnScreen;
                WindowState = FormWindowState.Normal;
            }
        }

        /// <summary>
        /// Sets minimum widths: the barometric compensation button gets at least 75 px and every
        /// other button at least 58 px, for example a 40 px button becomes a fixed 58 px. Buttons
        /// already at or above their minimum keep AutoSize. If the barometric button is 75 px or
        /// wider, it falls into the 58 px check, which leaves it unchanged.
        /// </summary>
        private void ResizeToolStripButtons()
        {
            foreach (ToolStripButton button in toolStripMain.Items.OfType<ToolStripButton>())
            {
                if (button == toolStripButtonBarocomp && button.Size.Width < 75)
                {
                    button.AutoSize = false;
                    button.Width = 75;
                }
                else if (button.Size.Width < 58)
                {
                    button.AutoSize = false;
                    button.Width = 58;
                }
            }
        }

        private async void CheckLatestVersion(string xmlUrl)
        {
            ApplicationController APP_Controller = ApplicationController.GetInstance();
            Version currentVersion = Version.Parse(APP_Controller.VersionNumber);
            Version latestVersion = await ApplicationController.GetLatestVersion(xmlUrl);
            // Each version becomes one number, Major*1000000 + Minor*1000 + Build, for comparison.
            // For example 4.2.15 gives 4002015 and 4.3.0 gives 4003000, so 4.3.0 counts as newer.
            // This ordering only holds while Minor and Build stay below 1000.
            long currentVer = (currentVersion.Major * 1000000) + (currentVersion.Minor * 1000) + (currentVersion.Build);
            long latestVer = (latestVersion.Major * 1000000) + (latestVersion.Minor * 1000) + (latestVersion.Build);

            // The setting holds three comma-separated fields: version, notification preference and
            // a dd/MM/yyyy date in the invariant culture. On first use it is seeded with the
            // installed version, preference NotificationOff and today's date.
            if (string.IsNullOrEmpty(Settings.Default.versionNotification))
            {
                Settings.Default.versionNotification = currentVersion.ToString() + "," +
                    Utility.VersionUpdate.NotificationOff.ToString() + "," +
                    DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                Settings.Default.Save();
            }

            // The first field is the version the stored preference applies to.
            var lastNotificationVersion = Version.Parse(Settings.Default.versionNotification.Split(',')[0]);

            // When the installed version is already the latest but the stored record names an
            // older one, the record is moved to the installed version with notifications off.
            if (currentVersion == latestVersion && lastNotificationVersion < latestVersion)
            {
                Settings.Default.versionNotification = currentVersion.ToString() + "," +
                    Utility.VersionUpdate.NotificationOff.ToString() + "," +
                    DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                Settings.Default.Save();
            }

            // The update dialog appears only when the installed build is older than the published
            // one and the stored preference allows it. The download address is fetched only in
            // that case.
            if (currentVer < latestVer && VersionNotificationDisplay(latestVersion))
            {
                var downloadUrl = await ApplicationController.GetDownloadUrl(xmlUrl);
                using (var versionUpdateForm = new FormVersionUpdate(this, latestVersion, currentVersion, downloadUrl))
                {
                    versionUpdateForm.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Validation to determine the users preference for receiving update notifications
        /// </summary>
        /// <param name="latestVersion"></param>
        /// <returns></returns>
        private bool VersionNotificationDisplay(Version latestVersion)
        {
            // Throws if the setting cannot be split into three fields or parsed. An index, version
            // or date parse failure is rethrown and reaches CheckLatestVersion.
            try
            {
                var versionAndPreferenceAndDate = Settings.Default.versionNotification.Split(',');
                var savedVersion = Version.Parse(versionAndPreferenceAndDate[0]);
                var notificationPreferenceString = versionAndPreferenceAndDate[1];
                var savedAsDate = DateTime.ParseExact(versionAndPreferenceAndDate[2],
                    "dd/MM/yyyy", CultureInfo.InvariantCulture);

                // A stored version that differs from the latest published one always gives true,
                // so every new release is announced at least once.
                if (savedVersion == latestVersion)
                {
                    // For the stored version itself, NotificationOff always gives false.
                    // NotificationOn gives true only once 14 or more days have passed since the
                    // stored date: after 10 days it is false, after 14 it is true. Any other
                    // preference text ends at the final false.
                    if(notificationPreferenceString.Equals(Utility.VersionUpdate.NotificationOff.ToString()))
                    {
                        return false;
                    }
                    else if (notificationPreferenceString.Equals(Utility.VersionUpdate.NotificationOn.ToString()) &&
                          (DateTime.Now - savedAsDate).TotalDays >= 14) //Displays notification every 14 days
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return false;
        }

        /// <summary>
        /// Event that triggers on selection of a data file that has unknown diver type id.
        /// </summary>
        private void IncompleteDataController_AskForTypeId()
        {
            // Shown modally whenever the import code raises AskUserDiverTypeId, and disposed once
            // the user closes it.
            FormAskForUser ask = new FormAskForUser();
            ask.BringToFront();
            ask.ShowDialog();
            ask.Dispose();
        }

        /// <summary>
        /// Opens the form for language selection.
        /// </summary>
        private void LanguageSelection()
        {
            // Only an OK result restarts the application, so the chosen language is applied from a
            // fresh start. Errors from the dialog are shown, and the dialog is always disposed.
            FormLanguageSelection fls = new FormLanguageSelection();
            try
            {
                fls.ShowDialog();
                if (fls.DialogResult == DialogResult.OK)
                {
                    RestartApplication();
                }
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                fls.Dispose();
            }
        }

        /// <summary>
        /// Closes this window, starts a new instance of the application, and then ends the current
        /// process with exit code -1.
        /// </summary>
        private void RestartApplication()
        {
            Close();

            // Start Diver-Office again.
            Application.Restart();

            // Exit this instance process.
            Application.Exit();
            System.Environment.Exit(-1);
            Thread.Sleep(100);
            Application.DoEvents();
        }

        /// <summary>
        /// Displays the project list.
        /// </summary>
        private void ShowProjectList()
        {
            // On OK the chosen project is opened, its tree is rebuilt, and SearchTreeviewNode runs
            // on the new tree. On Cancel nothing changes, and the dialog is disposed either way.
            FormProjectList pl = new FormProjectList();
            try
            {
                if (pl.ShowDialog() == DialogResult.OK)//Avvaktar på "Ok" eller "Cancel"
                {
                    OpenProject();
                    SearchTreeviewNode();
                }
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Update the GUI when a project is opened.
        /// </summary>
        private void OpenProject()
        {
            // Order matters: controls are enabled first, then the editor loads the project and is
            // shown, and finally the tree is rebuilt. PopulateTreeView shows the project editor
            // again and selects the root.
            ChangeGuiControls(true);
            UserControlProjectEditor.LoadProject();
            SetUserControl(UserControlProjectEditor);
            PopulateTreeView();
        }

        /// <summary>
        /// Expands tree display up to the node with the specifed data series ID and selects that node. 
        /// Called after user has added a new data series, imported data, et. c.
        /// Treeview: Project -> Location -> Selected node
        /// </summary>
        /// <param name="dataSeriesID">Data series ID</param>
        /// <returns></returns>
        private TreeNode PopulateTreeViewAndSelectNode(int dataSeriesID)
        {
            // Works from the depth of the current selection: 0 is the project root, 1 a location,
            // 2 a folder under a location, and 3 a data series inside a folder. It needs a
            // selected node, because its Level is read at once. Rebuilding creates new nodes, so
            // old nodes are matched by their text.
            TreeNode selectedNode = treeViewBrowser.SelectedNode;
            TreeNode locationNode;
            TreeNode dataSeriesNode;
            var level = treeViewBrowser.SelectedNode.Level;

            switch (level)
            {
                // Root: the tree is rebuilt and the previous root reference is selected and
                // expanded again.
                case 0:
                    this.PopulateTreeView();
                    treeViewBrowser.SelectedNode = selectedNode;
                    treeViewBrowser.SelectedNode.Expand();
                    break;
                // Location: data series are loaded from the node captured before the rebuild. The
                // location is then found again by name under each top-level node, selected and
                // expanded.
                case 1:
                    dataSeriesNode = treeViewBrowser.SelectedNode;
                    this.PopulateTreeView();
                    LoadTimeSeriesForLocation(dataSeriesID, dataSeriesNode, dataSeriesNode);
                    foreach (TreeNode treeNode in treeViewBrowser.Nodes)
                    {
                        treeViewBrowser.SelectedNode = FindNodeInTree(treeNode, dataSeriesNode.Text);
                        treeViewBrowser.SelectedNode.Expand();
                    }
                    break;
                // Folder under a location: the location is found by its name, then the folder by
                // its text, and the loop stops at the first top-level node where both exist. The
                // folder's data series are then reloaded under the new location node.
                case 2:
                    selectedNode = treeViewBrowser.SelectedNode;
                    dataSeriesNode = treeViewBrowser.SelectedNode.Parent;
                    this.PopulateTreeView();
                    foreach (TreeNode treeNode in treeViewBrowser.Nodes)
                    {
                        treeViewBrowser.SelectedNode = FindNodeInTree(FindNodeInTree(treeNode, dataSeriesNode.Text), selectedNode.Text);
                        if (treeViewBrowser.SelectedNode != null)
                            break;
                    }
                    selectedNode = treeViewBrowser.SelectedNode;
                    dataSeriesNode = treeViewBrowser.SelectedNode.Parent;
                    LoadTimeSeriesForLocation(dataSeriesID, dataSeriesNode, selectedNode);
                    treeViewBrowser.SelectedNode.Expand();
                    break;
                case 3:
                    // -1 means the caller has no series ID, so the ID is read from the selected
                    // series node's Tag. For example, a Tag of "57" gives 57.
                    if (dataSeriesID == -1)//Locationschanged
                    {
                        dataSeriesID = int.Parse(treeViewBrowser.SelectedNode.Tag.ToString());
                    }
                    // The parent folder and the location above it are captured before the rebuild
                    // removes them. LoadTimeSeriesForLocation then returns the rebuilt series node
                    // whose ID matches, and that node is selected.
                    selectedNode = treeViewBrowser.SelectedNode.Parent;
                    locationNode = selectedNode.Parent;
                    PopulateTreeView();
                    foreach (TreeNode treeNode in treeViewBrowser.Nodes)
                    {
                        locationNode = FindNodeInTree(treeNode, locationNode.Text);
                        if (treeViewBrowser.SelectedNode != null)
                            break;
                    }
                    treeViewBrowser.SelectedNode = LoadTimeSeriesForLocation(dataSeriesID, locationNode, selectedNode);
                    treeViewBrowser.SelectedNode.Expand();
                    break;
            }
            // Returns whatever ends up selected, which can differ from the node that was selected
            // on entry.
            return treeViewBrowser.SelectedNode;
        }

        /// <summary>
        /// Söker bland barnnoderna efter en nod med samma text, utan hänsyn till löpnummer och skiftläge.
        /// </summary>
        /// <param name="treeNode"></param>
        /// <param name="Text"></param>
        /// <returns></returns>
        private TreeNode FindNodeInTree(TreeNode treeNode, string Text)
        {
            // Removes the "[n]  " sequence-number prefix (a number in brackets and two spaces),
            // which PopulateTreeView puts before location names. Node texts then match with or
            // without the number, and case is ignored as well. For example, "[12]  Well A" matches
            // "well a".
            Regex diverFieldRegex = new Regex(@"\[([0-9]+)\]\s{2}");
            // Only the direct children of treeNode are searched, the first match wins, and null is
            // returned when nothing matches.
            return treeNode.Nodes.Cast<TreeNode>().
                FirstOrDefault(tn => diverFieldRegex.Replace(tn.Text, "").ToLower() == diverFieldRegex.Replace(Text, "").ToLower());
        }

        /// <summary>
        /// Update treeview.
        /// </summary>
        private void PopulateTreeView()
        {
            TreeNode treeNode;

            // On displays above 96 DPI, rows are made five pixels taller than the font height.
            if (CreateGraphics().DpiX > 96)
            {
                treeViewBrowser.ItemHeight = treeViewBrowser.Font.Height + 5;
            }
            // Clearing drops every existing node object, so references kept from before this call
            // no longer belong to the tree.
            treeViewBrowser.Nodes.Clear();

            // Root node till TreeView, som sätts som aktiv senare i metoden
            TreeNode treeNodeRoot = new TreeNode(ProjectController.Instance.TempProject.ProjectName, 0, 0);

            treeViewBrowser.Nodes.Add(treeNodeRoot);

            // Populate for current project.
            Location[] locations = LocationController.GetInstance().AllLocationsInCurrentProject;
            // Name ascending is the default. The switch below replaces it for the three known sort
            // orders, and any other value keeps name ascending.
            var locationsOrderBy = locations.OrderBy(Location => Location.Name);
            // Raised before nodes are added and the selection changes, and lowered again near the
            // end of this method.
            this.m_eventsTreeViewBrowserDisabled = true;

            switch (this.m_treeViewSortOrder)
            {
                case TreeViewSortOrder.NameDesc:
                    {
                        locationsOrderBy = locations.OrderByDescending(Location => Location.Name);
                    }
                    break;

                case TreeViewSortOrder.SequenceNo:
                    {
                        locationsOrderBy = locations.OrderBy(Location => Location.DiverFieldSequenceNumber);
                    }
                    break;

                case TreeViewSortOrder.NameAsc:
                    {
                        locationsOrderBy = locations.OrderBy(Location => Location.Name);
                    }
                    break;
            }

            foreach (Location location in locationsOrderBy.Cast<Location>())
            {
                string name = string.Empty;

                // Locations with a nonzero sequence number get a "[n]  " prefix. For example, 7
                // and "Well A" show as "[7]  Well A". The node's Name keeps the plain name and its
                // Tag the location ID as text.
                if (location.DiverFieldSequenceNumber.HasValue && location.DiverFieldSequenceNumber != 0)
                {
                    name = $"[{location.DiverFieldSequenceNumber.ToString()}]  ";
                }

                //Lägga till stationer och barometrar i trädet
                if (location.IsBaro)
                {
                    // Barometers use image 1 and get no manual measurements child.
                    treeNode = new TreeNode(name + location.Name, 1, 1);  //Add new node to the tree view
                    treeNode.Tag = location.ID.ToString();
                    treeNode.Name = location.Name;
                }
                else
                {
                    //Sät in nod för stationerna med bild och namn
                    treeNode = new TreeNode(name + location.Name, 2, 2);
                    treeNode.Tag = location.ID.ToString();
                    treeNode.Name = location.Name;

                    //Lägg till underliggande nod Manuella mätningar för varje station
                    TreeNode manualMeasurementsTreeNode = new TreeNode(AppStrings.appTreeNodeManualMeasurement, 3, 3);

                    treeNode.Nodes.Add(manualMeasurementsTreeNode);
                }

                //Lägga till under noder för alla stationer och barometrar

                //Logger settings
                TreeNode diverSettingsTreeNode = new TreeNode(AppStrings.appTreeNodeLoggerSettings, 7, 7);

                // Every location gets logger settings, Diver-Field settings and the data series
                // folder, in that order, after any manual measurements node. The data series
                // folder is left empty here and filled later by LoadTimeSeriesForLocation.
                treeNode.Nodes.Add(diverSettingsTreeNode);

                //Diver-Field settings
                TreeNode diverFieldSettingsTreeNode = new TreeNode(AppStrings.appTreeNodeDiverFieldSettings, 10, 10);

                treeNode.Nodes.Add(diverFieldSettingsTreeNode);

                treeNodeRoot.Nodes.Add(treeNode);

                //Lägg till datanoden med datafilerna
                TreeNode timeSeriesTreeNode = new TreeNode(AppStrings.appTreeNodeDataSeries, 8, 8);

                treeNode.Nodes.Add(timeSeriesTreeNode);
            }

            // After the rebuild the root is selected, expanded and focused, the project editor is
            // shown, and any previously clicked node is forgotten.
            treeViewBrowser.SelectedNode = treeNodeRoot;

            treeViewBrowser.SelectedNode.Expand();

            treeViewBrowser.Focus();

            // User control selection.
            this.SetUserControl(UserControlProjectEditor);

            m_eventsTreeViewBrowserDisabled = false;

            m_clickedNode = null;
        }

        /// <summary>
        /// Lägga till datafiler under mätpunkterna i MainWindow
        /// </summary>
        /// <param name="dataSeriesID"></param>
        /// <param name="locationNode"></param>
        /// <param name="selectedNode"></param>
        private TreeNode LoadTimeSeriesForLocation(int dataSeriesID, TreeNode locationNode,
            TreeNode selectedNode)
        {
            // The same as the full overload, but the data series folder is only expanded if it was
            // expanded before.
            return LoadTimeSeriesForLocation(dataSeriesID, locationNode, selectedNode, false);
        }

        /// <summary>
        /// Lägga till datafiler under mätpunkterna i MainWindow
        /// </summary>
        /// <param name="dataSeriesID"></param>
        /// <param name="locationNode"></param>
        /// <param name="selectedNode"></param>
        /// <param name="forceDataSeriesFolderNodeIsExpanded"></param>
        private TreeNode LoadTimeSeriesForLocation(int dataSeriesID,
            TreeNode locationNode,
            TreeNode selectedNode,
            bool forceDataSeriesFolderNodeIsExpanded)
        {
            // Rebuilds one location's data series folder and returns the series node whose Tag
            // equals dataSeriesID. If none matches, the selectedNode passed in is returned
            // unchanged. When dataSeriesID is -1, the location ID comes from locationNode's Tag.
            int locationID = 0;

            TreeNode dataSeriesNode = FindNodeInTree(locationNode, AppStrings.appTreeNodeDataSeries);
            bool dataSeriesNodeIsExpanded = false;
            // True when the current selection is any data series folder; the folder is about to be
            // replaced, so the selection is moved to the new folder.
            bool clearTimeSeriesNodeText = treeViewBrowser.SelectedNode?.Text == AppStrings.appTreeNodeDataSeries;

            try
            {
                //Datafiler
                if (dataSeriesNode != null)
                {
                    // The folder is removed and a new one is appended, which keeps it last among
                    // the location's children. When it was expanded, it uses image 9 for both
                    // states; when collapsed, image 0 with selected image 8.
                    dataSeriesNodeIsExpanded = dataSeriesNode.IsExpanded;
                    // recreate dataseries node from stratch
                    dataSeriesNode.Remove();
                    if (dataSeriesNodeIsExpanded)
                        dataSeriesNode = new TreeNode(AppStrings.appTreeNodeDataSeries, 9, 9);
                    else
                        dataSeriesNode = new TreeNode(AppStrings.appTreeNodeDataSeries, 0, 8);

                    locationNode.Nodes.Add(dataSeriesNode);
                    // Align the selected node index after treview changes. If we don't do this when opening
                    // the dataseries folder tree node for example, the selected node will be wrong
                    // because the node count will shift +1.
                    if (clearTimeSeriesNodeText)
                    {
                        // Removing the folder clears or moves the selection (Mono clears it); it is
                        // put back on the new folder.
                        treeViewBrowser.SelectedNode = dataSeriesNode;
                    }
                }

                //Hämta alla datafiler för valt dataset och lägg detta i string-arrayen
                string[,] arrDataSeries = null;

                if (dataSeriesID == -1)
                {
                    // A location node without a Tag leaves locationID at 0.
                    if (locationNode.Tag != null)
                        locationID = int.Parse(locationNode.Tag.ToString());
                }
                else
                {
                    (int locationId, string name) = DataController.GetInstance().GetLocationIdAndNameFromDataSeries(dataSeriesID);
                    locationID = locationId;
                    if (dataSeriesNode == null)
                    {
                        foreach (TreeNode treeNode in treeViewBrowser.Nodes)
                        {
                            locationNode = FindNodeInTree(treeNode, name);

                            if (treeViewBrowser.SelectedNode != null)
                                break;
                        }
                        dataSeriesNode = FindNodeInTree(locationNode, AppStrings.appTreeNodeDataSeries);
                    }
                }

                // The result has one row per series and three columns: [i,0] the ID, [i,1] the
                // text shown, [i,2] the source code. Length counts every cell, so 4 series give
                // Length 12 and 12 / 3 = 4 rows.
                arrDataSeries = DataController.GetInstance().GetDataSeriesOnLocation(locationID);

                //Lägg till datafilerna i arrayen
                if (arrDataSeries != null && dataSeriesNode != null)
                {
                    SetDataSeriesTreeViewNodeImage(dataSeriesNode, dataSeriesNodeIsExpanded);

                    for (int i = 0; i < arrDataSeries.Length / 3; i++)//För varje datafil
                    {
                        // Source 2 gets image 4, source 3 gets image 5, and source 1 or any other
                        // value gets image 6. A non-numeric source makes int.Parse throw, which
                        // ends the loop through the catch below.
                        int serie_source = int.Parse(arrDataSeries[i, 2]);
                        int treeViewNodeImageIndex = 6;

                        switch (serie_source)
                        {
                            case 2:
                                treeViewNodeImageIndex = 4;
                                break;

                            case 3:
                                treeViewNodeImageIndex = 5;
                                break;

                            case 1:
                            default:
                                treeViewNodeImageIndex = 6;
                                break;
                        }

                        TreeNode treeNode = new TreeNode(arrDataSeries[i, 1], treeViewNodeImageIndex, treeViewNodeImageIndex);
                        treeNode.Tag = arrDataSeries[i, 0];
                        dataSeriesNode.Nodes.Add(treeNode);

                        // IDs are compared as text, so for example ID 57 matches a Tag of "57".
                        if (arrDataSeries[i, 0] == dataSeriesID.ToString())
                        {
                            selectedNode = treeNode;
                        }
                    }

                    //Öppna upp noden för datan i drag-trädet
                    if (arrDataSeries != null && (dataSeriesNodeIsExpanded || forceDataSeriesFolderNodeIsExpanded))
                    {
                        dataSeriesNode.Expand();
                        SetDataSeriesTreeViewNodeImage(dataSeriesNode, dataSeriesNode.Nodes.Count > 0);
                    }
                }
            }
            catch (Exception)
            {
            }

            // Any exception inside the try stops the filling, and the node found so far is
            // returned.
            return selectedNode;
        }

        #region New Project

        /// <summary>
        /// Setup project deletion background worker.
        /// </summary>
        private void BgSetupWorkerDeleteProject()
        {
            // "Setup"
            WorkerDeleteProject = new System.ComponentModel.BackgroundWorker();

            // Each call creates a new worker in WorkerDeleteProject and attaches the DoWork,
            // completion and progress handlers to it. Progress reporting and cancellation are
            // enabled.
            WorkerDeleteProject.DoWork +=
                new System.ComponentModel.DoWorkEventHandler(this.BgWorkerDeleteProject_DoWork);

            WorkerDeleteProject.RunWorkerCompleted +=
                new System.ComponentModel.RunWorkerCompletedEventHandler(this.BgWorkerDeleteProject_RunWorkerCompleted);

            WorkerDeleteProject.WorkerReportsProgress = true;
            WorkerDeleteProject.WorkerSupportsCancellation = true;
            WorkerDeleteProject.ProgressChanged +=
                new System.ComponentModel.ProgressChangedEventHandler(this.BgWorkerDeleteProject_ProgressChanged);
        }

        /// <summary>
        /// Occurs when the background thread signs that it is ready to update the progress bar.
        /// </summary>
        private void BgWorkerDeleteProject_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState is cast to string, so the deleting code must report progress with a string
            // or null. Percentages above the bar's maximum are capped: 120 against a maximum of
            // 100 shows 100.
            this.toolStripStatusLabel.Text = (string)e.UserState;
            this.toolStripProgressBar.Value = Math.Min(e.ProgressPercentage, this.toolStripProgressBar.Maximum);
        }

        /// <summary>
        /// There is where things are done.
        /// Called when user starts the deletion command.
        /// </summary>
        private void BgWorkerDeleteProject_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a background thread and does not touch controls. The worker is passed on so
            // the project controller can report progress through it.
            BackgroundWorker worker = sender as BackgroundWorker;

            // Get the controller.
            ProjectController pc = ProjectController.Instance;

            // Get the project to be deleted.
            int projId = pc.GetCurrentProjectID();

            // Delete the project.
            pc.DeleteProject(projId, worker);
        }

        /// <summary>
        /// Occurs when the background operation has completed (no matter why).
        /// </summary>
        private void BgWorkerDeleteProject_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // No more working; bring back the GUI to normal mode.
            ChangeGuiControls(false);

            // Do some cleaning.
            treeViewBrowser.Nodes.Clear();
            this.statusbar.Visible = false;

            this.EnableGui(true);

            this.Cursor = Cursors.Default;

            if (ProjectController.Instance.IsNoProjectInDB())
            {
                CreateNewProject();
            }
            else
            {
                ShowProjectList();
            }
        }

        /// <summary>
        /// Utility method to enable or disable he gui.
        /// </summary>
        private void EnableGui(bool enable)
        {
            // Switches the tree, menu, tool strip, search button and the six user controls
            // together.
            treeViewBrowser.Enabled = enable;
            this.menuStripMain.Enabled = enable;
            this.toolStripMain.Enabled = enable;
            this.buttonSearch.Enabled = enable;

            this.UserControlProjectEditor.Enabled = enable;
            this.UserControlLocation.Enabled = enable;
            this.UserControlDataViewer.Enabled = enable;
            this.UserControlManualMeasurements.Enabled = enable;
            this.UserControlLoggerSettings.Enabled = enable;
            this.UserControlDiverFieldSettings.Enabled = enable;
        }

        #endregion New Project

        #region Diver Form

        /// <summary>
        /// Öppnar fönstret för avläsning
        /// </summary>
        /// <param name="bClicked">Vet knappen som var påtryckt</param>
        private void ShowFormDiver(ButtonClicked bClicked)
        {
            // The Diver form is shown modally. Its outcome is then read from static FormDiver
            // properties, and the three branches below are checked in order, so only one of them
            // runs.
            FormDiver diverForm = new FormDiver(bClicked,
                    DxtController.DiverType.DiverAll,  // DIvers-Office läaser bara MON och DAT filer, spelar ingen roll vilken som anges
                    null, 0, false);

            try
            {
                diverForm.ShowDialog();

                LoggerController loggerController = LoggerController.GetInstance();

                // After a download, the tree is rebuilt with the root selected. Starting from the
                // root makes LoadTimeSeriesForLocation find the location by the new series' ID and
                // return that series node.
                if (FormDiver.DataDownloadedFromDiver)
                {
                    this.PopulateTreeView();
                    this.m_eventsTreeViewBrowserDisabled = true;
                    TreeNode treeNode = LoadTimeSeriesForLocation(loggerController.DataSeriesID, treeViewBrowser.SelectedNode, treeViewBrowser.SelectedNode);
                    treeViewBrowser.SelectedNode = treeNode;
                    treeViewBrowser.SelectedNode.Expand();
                    this.ShowUserControlPanel(null, null);
                    this.m_eventsTreeViewBrowserDisabled = false;
                }
                else if (FormDiver.NewLocationAdded)
                {
                    // For a new location, the location is found by name directly under the root,
                    // selected and expanded.
                    this.PopulateTreeView();
                    this.m_eventsTreeViewBrowserDisabled = true;
                    TreeNode treeNode = this.FindNodeInTree(treeViewBrowser.Nodes[0], FormDiver.LocationName);
                    treeViewBrowser.SelectedNode = treeNode;
                    treeViewBrowser.SelectedNode.Expand();
                    this.ShowUserControlPanel(null, null);
                    this.m_eventsTreeViewBrowserDisabled = false;
                }
                else
                {
                    // Otherwise the location used in the dialog is selected if it is still in the
                    // tree; nothing is rebuilt.
                    TreeNode locationNode = this.FindNodeInTree(treeViewBrowser.Nodes[0], FormDiver.LocationName);
                    if (locationNode != null)
                    {
                        treeViewBrowser.SelectedNode = locationNode;
                        treeViewBrowser.SelectedNode.Expand();
                    }
                }

                if (FormDiver.LocationNameFontCaseUpdated)
                {
                    foreach (TreeNode treeNode in treeViewBrowser.Nodes[0].Nodes)
                    {
                        // Removes the "[n]  " prefix. idIndex + 3 skips the "]" and the two spaces
                        // that PopulateTreeView puts after it.
                        var idIndex = treeNode.Text.IndexOf("]");
                        string nameInTree = treeNode.Text;
                        if (idIndex > 0)
                        {
                            nameInTree = treeNode.Text.Substring(idIndex + 3);
                        }
                        if ((nameInTree).ToLower() == FormDiver.LocationName.ToLower() &&
                            nameInTree != FormDiver.LocationName)
                        {
                            string nodeText = treeNode.Text;
                            treeNode.Text = nodeText.Replace(nameInTree, FormDiver.LocationName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                diverForm.Dispose();
            }
        }

        #endregion

        private void SelectFilesToImport(bool openExampleDataFolder)
        {
            using (OpenFileDialog fd = new OpenFileDialog())
            {
                // Example data opens in the Examples folder under the start-up path. Otherwise the
                // last import folder is used, and ProjectFolder is used when the saved folder is
                // empty.
                if (openExampleDataFolder)
                {
                    fd.InitialDirectory = Application.StartupPath + "\\Examples";
                }
                else
                {
                    fd.InitialDirectory = Settings.Default.importFileFolder;
                    if (!fd.CheckPathExists || fd.InitialDirectory == "")
                    {
                        fd.InitialDirectory = Utility.GetFolder("ProjectFolder");
                    }
                }
                fd.Multiselect = true;
                string[] filenames = null;
                // Show only supported file extensions (MON, DAT)
                fd.Filter = AppStrings.appAllDiverFileTypes + " (*.MON, *.DAT)|*.MON;*.DAT|MON  (*.MON)|*.MON|DAT  (*.DAT)|*.DAT";
                fd.Title = AppStrings.appImportDiverDataTitle;

                fd.FilterIndex = Settings.Default.importFileType;

                if (fd.ShowDialog() == DialogResult.OK)
                {
                    this.Cursor = Cursors.WaitCursor;
                    // The handler is detached before the import; ImportDatMonFiles detaches it
                    // again (removing a missing handler does nothing) and re-attaches it once at
                    // the end, so only one subscription remains.
                    IncompleteDataController.GetInstance().AskUserDiverTypeId -= this.IncompleteDataController_AskForTypeId;
                    if (fd.FileNames.Length > 0)
                    {
                        filenames = new string[fd.FileNames.Length];
                        for (int i = 0; i < fd.FileNames.Length; i++)
                        {
                            filenames[i] = fd.FileNames[i].ToString();
                        }
                    }
                    // When no file name comes back, filenames stays null and is passed on as null.
                    this.ImportDatMonFiles(filenames);
                    if (openExampleDataFolder == false)
                    {
                        // The folder is taken by cutting the first file's name off its full path,
                        // so C:\data\a.MON gives C:\data. This is skipped for example data, so the
                        // Examples folder is never saved as the import folder.
                        Settings.Default.importFileFolder = fd.FileName.Replace("\\" + fd.SafeFileName, "");
                    }
                    Settings.Default.importFileType = fd.FilterIndex;
                    Settings.Default.Save();
                }
            }
        }

        /// <summary>
        /// Open Import dialog box.
        /// </summary>
        private void OpenImportDataDialog()
        {
            SelectFilesToImport(false);
        }

        /// <summary>
        /// Importerar datafiler
        /// </summary>
        /// <param name="filenames"></param>
        public void ImportDatMonFiles(string[] filenames)
        {
            this.Cursor = Cursors.WaitCursor;
            // The import dialog asks the question itself; drops and command-line files come here directly.
            IncompleteDataController.GetInstance().AskUserDiverTypeId -= this.IncompleteDataController_AskForTypeId;

            // Owned by the main window. A Yes result means data was imported; the tree is then
            // rebuilt and the last imported series is looked up from the root.
            FormImportDataFile FormImportDatFile = new FormImportDataFile(filenames)
            {
                Owner = this
            };

            try
            {
                FormImportDatFile.ShowDialog();

                if (FormImportDatFile.DialogResult == DialogResult.Yes)
                {
                    this.PopulateTreeView();
                    this.m_eventsTreeViewBrowserDisabled = true;

                    // Because null is passed as the fallback, the selection ends up null when the
                    // last series is not found. In that case nothing is expanded or shown.
                    treeViewBrowser.SelectedNode = this.LoadTimeSeriesForLocation(FormImportDatFile.m_lastDataSerie,
                        treeViewBrowser.SelectedNode, null);

                    this.m_clickedNode = null;

                    // if location was successfully created treenode is not null
                    if (treeViewBrowser.SelectedNode != null)
                    {
                        treeViewBrowser.SelectedNode.Expand();
                        this.ShowUserControlPanel(null, null);
                        treeViewBrowser.Focus();
                    }
                }
            }
            catch (CustomBLException err)
            {
                // Business-layer errors show only their message; any other exception is shown with
                // its full text, including the stack trace.
                ResourceManagerWrapper.ShowBLCustomError(err.Message, err);
            }
            catch (Exception err)
            {
                ResourceManagerWrapper.ShowCommonError(err.ToString(), err);
            }
            finally
            {
                FormImportDatFile.Dispose();
                // Always runs: the dialog is disposed, the diver type handler is attached again,
                // the tree flag is lowered and the cursor restored, even when the import failed.
                IncompleteDataController.GetInstance().AskUserDiverTypeId += this.IncompleteDataController_AskForTypeId;
                this.m_eventsTreeViewBrowserDisabled = false;
                this.Cursor = Cursors.Default;
            }
        }
    }
}
