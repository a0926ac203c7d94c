namespace DiverOffice.Gui
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    #endregion

    partial class FormMainWindow
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMainWindow));
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItemProject = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemProjectNew = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemProjectOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemProjectDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorProjectNewOpenDelete = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemProjectSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorDiverHub = new System.Windows.Forms.ToolStripSeparator();
            this.defaultBaroCompensationOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diverHUBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorProjectExit = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemProjectExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemViewDiver = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemViewDiverGate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorView = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemViewData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPreferences = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPreferencesUnits = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPreferencesComm = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDiverGateSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorPreferences = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemPreferencesPumpTests = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemLanguages = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemImport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemImportDiverData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemImportLcoationSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemManualMeasurements = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemImportBaroData = new System.Windows.Forms.ToolStripMenuItem();
            this.kNMIDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tooStripSeparatorImportDiverMatePocket = new System.Windows.Forms.ToolStripSeparator();
            this.diverMateDiverPocketToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exampleDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diverDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.monitoringPointsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manualMeasurementsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportDiverSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDiverGate = new System.Windows.Forms.ToolStripMenuItem();
            this.scanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dXTNetworksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dXTInclusionListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diverGateStaticToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDgsScan = new System.Windows.Forms.ToolStripMenuItem();
            this.configuatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diverGateSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diagonosticToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemHelpHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLicense = new System.Windows.Forms.ToolStripSeparator();
            this.licenseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.searchForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWelcomeToDiverOffice = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLineCheckUpdates = new System.Windows.Forms.ToolStripSeparator();
            this.logFileFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.databaseFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparatorOpenRefresh = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparatorDiver = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDiver = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDiverGate = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparatorData = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonBarocomp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonData = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparatorHelp = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
            this.splitterTreeView = new System.Windows.Forms.Splitter();
            this.panelUserControl = new System.Windows.Forms.Panel();
            this.contextMenuStripLocationSetting = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemDeleteLocation = new System.Windows.Forms.ToolStripMenuItem();
            this.setAsBaroForAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripDataSeries = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemCompensate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripProject = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemRename = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.colapseAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expandAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorContextMenuAddMonitoringPoint = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemAddLocation = new System.Windows.Forms.ToolStripMenuItem();
            this.mergeAllTimeSeriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nameDescendingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diverFieldSequenceNumberToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripManualMeas = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.NewManualMeasurementtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.treeViewBrowser = new System.Windows.Forms.TreeView();
            this.panelSearch = new System.Windows.Forms.Panel();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.textBoxSearch = new System.Windows.Forms.TextBox();
            this.contextMenuDataFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mergeLocationTimeSeriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripStatusLabelIcon = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabelDownloadInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusbar = new System.Windows.Forms.StatusStrip();
            this.menuStripMain.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            this.contextMenuStripLocationSetting.SuspendLayout();
            this.contextMenuStripDataSeries.SuspendLayout();
            this.contextMenuStripProject.SuspendLayout();
            this.contextMenuStripManualMeas.SuspendLayout();
            this.panelLeft.SuspendLayout();
            this.panelSearch.SuspendLayout();
            this.contextMenuDataFolder.SuspendLayout();
            this.statusbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStripMain
            // 
            this.menuStripMain.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemProject,
            this.toolStripMenuItemView,
            this.toolStripMenuItemPreferences,
            this.toolStripMenuItemImport,
            this.exportToolStripMenuItem,
            this.toolStripMenuItemDiverGate,
            this.toolStripMenuItemHelp});
            resources.ApplyResources(this.menuStripMain, "menuStripMain");
            this.menuStripMain.Name = "menuStripMain";
            // 
            // toolStripMenuItemProject
            // 
            this.toolStripMenuItemProject.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemProjectNew,
            this.toolStripMenuItemProjectOpen,
            this.toolStripMenuItemProjectDelete,
            this.toolStripSeparatorProjectNewOpenDelete,
            this.toolStripMenuItemProjectSettings,
            this.toolStripSeparatorDiverHub,
            this.defaultBaroCompensationOptionsToolStripMenuItem,
            this.diverHUBToolStripMenuItem,
            this.toolStripSeparatorProjectExit,
            this.toolStripMenuItemProjectExit});
            this.toolStripMenuItemProject.Name = "toolStripMenuItemProject";
            resources.ApplyResources(this.toolStripMenuItemProject, "toolStripMenuItemProject");
            // 
            // toolStripMenuItemProjectNew
            // 
            resources.ApplyResources(this.toolStripMenuItemProjectNew, "toolStripMenuItemProjectNew");
            this.toolStripMenuItemProjectNew.Name = "toolStripMenuItemProjectNew";
            this.toolStripMenuItemProjectNew.Click += new System.EventHandler(ToolStripMenuItemProjectNew_Click);
            // 
            // toolStripMenuItemProjectOpen
            // 
            resources.ApplyResources(this.toolStripMenuItemProjectOpen, "toolStripMenuItemProjectOpen");
            this.toolStripMenuItemProjectOpen.Name = "toolStripMenuItemProjectOpen";
            this.toolStripMenuItemProjectOpen.Click += new System.EventHandler(ToolStripMenuItemProjectOpen_Click);
            // 
            // toolStripMenuItemProjectDelete
            // 
            resources.ApplyResources(this.toolStripMenuItemProjectDelete, "toolStripMenuItemProjectDelete");
            this.toolStripMenuItemProjectDelete.Name = "toolStripMenuItemProjectDelete";
            this.toolStripMenuItemProjectDelete.Click += new System.EventHandler(ToolStripMenuItemProjectDelete_Click);
            // 
            // toolStripSeparatorProjectNewOpenDelete
            // 
            this.toolStripSeparatorProjectNewOpenDelete.Name = "toolStripSeparatorProjectNewOpenDelete";
            resources.ApplyResources(this.toolStripSeparatorProjectNewOpenDelete, "toolStripSeparatorProjectNewOpenDelete");
            // 
            // toolStripMenuItemProjectSettings
            // 
            this.toolStripMenuItemProjectSettings.Name = "toolStripMenuItemProjectSettings";
            resources.ApplyResources(this.toolStripMenuItemProjectSettings, "toolStripMenuItemProjectSettings");
            this.toolStripMenuItemProjectSettings.Click += new System.EventHandler(ToolStripMenuItemProjectSettings_Click);
            // 
            // toolStripSeparatorDiverHub
            // 
            this.toolStripSeparatorDiverHub.Name = "toolStripSeparatorDiverHub";
            resources.ApplyResources(this.toolStripSeparatorDiverHub, "toolStripSeparatorDiverHub");
            // 
            // defaultBaroCompensationOptionsToolStripMenuItem
            // 
            resources.ApplyResources(this.defaultBaroCompensationOptionsToolStripMenuItem, "defaultBaroCompensationOptionsToolStripMenuItem");
            this.defaultBaroCompensationOptionsToolStripMenuItem.Name = "defaultBaroCompensationOptionsToolStripMenuItem";
            this.defaultBaroCompensationOptionsToolStripMenuItem.Click += new System.EventHandler(this.DefaultBaroCompensationOptionsToolStripMenuItem_Click);
            // 
            // diverHUBToolStripMenuItem
            // 
            this.diverHUBToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.downloadToolStripMenuItem,
            this.uploadToolStripMenuItem});
            this.diverHUBToolStripMenuItem.Image = global::DiverOffice.Gui.Properties.Resources.DiverHub16;
            resources.ApplyResources(this.diverHUBToolStripMenuItem, "diverHUBToolStripMenuItem");
            this.diverHUBToolStripMenuItem.Name = "diverHUBToolStripMenuItem";
            // 
            // downloadToolStripMenuItem
            // 
            this.downloadToolStripMenuItem.Image = global::DiverOffice.Gui.Properties.Resources.DiverHubDownload16;
            resources.ApplyResources(this.downloadToolStripMenuItem, "downloadToolStripMenuItem");
            this.downloadToolStripMenuItem.Name = "downloadToolStripMenuItem";
            this.downloadToolStripMenuItem.Click += new System.EventHandler(this.DownloadToolStripMenuItem_Click);
            // 
            // uploadToolStripMenuItem
            // 
            this.uploadToolStripMenuItem.Image = global::DiverOffice.Gui.Properties.Resources.DiverHubUpload16;
            resources.ApplyResources(this.uploadToolStripMenuItem, "uploadToolStripMenuItem");
            this.uploadToolStripMenuItem.Name = "uploadToolStripMenuItem";
            this.uploadToolStripMenuItem.Click += new System.EventHandler(this.UploadToolStripMenuItem_Click);
            // 
            // toolStripSeparatorProjectExit
            // 
            this.toolStripSeparatorProjectExit.Name = "toolStripSeparatorProjectExit";
            resources.ApplyResources(this.toolStripSeparatorProjectExit, "toolStripSeparatorProjectExit");
            // 
            // toolStripMenuItemProjectExit
            // 
            this.toolStripMenuItemProjectExit.Name = "toolStripMenuItemProjectExit";
            resources.ApplyResources(this.toolStripMenuItemProjectExit, "toolStripMenuItemProjectExit");
            this.toolStripMenuItemProjectExit.Click += new System.EventHandler(this.ToolStripMenuItemProjectExit_Click);
            // 
            // toolStripMenuItemView
            // 
            this.toolStripMenuItemView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemViewDiver,
            this.toolStripMenuItemViewDiverGate,
            this.toolStripSeparatorView,
            this.toolStripMenuItemViewData});
            this.toolStripMenuItemView.Name = "toolStripMenuItemView";
            resources.ApplyResources(this.toolStripMenuItemView, "toolStripMenuItemView");
            // 
            // toolStripMenuItemViewDiver
            // 
            resources.ApplyResources(this.toolStripMenuItemViewDiver, "toolStripMenuItemViewDiver");
            this.toolStripMenuItemViewDiver.Name = "toolStripMenuItemViewDiver";
            this.toolStripMenuItemViewDiver.Click += new System.EventHandler(this.ToolStripMenuItemViewDiver_Click);
            // 
            // toolStripMenuItemViewDiverGate
            // 
            resources.ApplyResources(this.toolStripMenuItemViewDiverGate, "toolStripMenuItemViewDiverGate");
            this.toolStripMenuItemViewDiverGate.Name = "toolStripMenuItemViewDiverGate";
            this.toolStripMenuItemViewDiverGate.Click += new System.EventHandler(this.ToolStripMenuItemViewDiverGate_Click);
            // 
            // toolStripSeparatorView
            // 
            this.toolStripSeparatorView.Name = "toolStripSeparatorView";
            resources.ApplyResources(this.toolStripSeparatorView, "toolStripSeparatorView");
            // 
            // toolStripMenuItemViewData
            // 
            resources.ApplyResources(this.toolStripMenuItemViewData, "toolStripMenuItemViewData");
            this.toolStripMenuItemViewData.Name = "toolStripMenuItemViewData";
            this.toolStripMenuItemViewData.Click += new System.EventHandler(this.ToolStripMenuItemViewData_Click);
            // 
            // toolStripMenuItemPreferences
            // 
            this.toolStripMenuItemPreferences.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemPreferencesUnits,
            this.toolStripMenuItemPreferencesComm,
            this.toolStripMenuItemDiverGateSettings,
            this.toolStripSeparatorPreferences,
            this.toolStripMenuItemPreferencesPumpTests,
            this.toolStripMenuItem1,
            this.toolStripMenuItemLanguages});
            this.toolStripMenuItemPreferences.Name = "toolStripMenuItemPreferences";
            resources.ApplyResources(this.toolStripMenuItemPreferences, "toolStripMenuItemPreferences");
            // 
            // toolStripMenuItemPreferencesUnits
            // 
            resources.ApplyResources(this.toolStripMenuItemPreferencesUnits, "toolStripMenuItemPreferencesUnits");
            this.toolStripMenuItemPreferencesUnits.Name = "toolStripMenuItemPreferencesUnits";
            this.toolStripMenuItemPreferencesUnits.Click += new System.EventHandler(this.ToolStripMenuItemPreferencesUnits_Click);
            // 
            // toolStripMenuItemPreferencesComm
            // 
            resources.ApplyResources(this.toolStripMenuItemPreferencesComm, "toolStripMenuItemPreferencesComm");
            this.toolStripMenuItemPreferencesComm.Name = "toolStripMenuItemPreferencesComm";
            this.toolStripMenuItemPreferencesComm.Click += new System.EventHandler(this.ToolStripMenuItemPreferencesComm_Click);
            // 
            // toolStripMenuItemDiverGateSettings
            // 
            resources.ApplyResources(this.toolStripMenuItemDiverGateSettings, "toolStripMenuItemDiverGateSettings");
            this.toolStripMenuItemDiverGateSettings.Name = "toolStripMenuItemDiverGateSettings";
            this.toolStripMenuItemDiverGateSettings.Click += new System.EventHandler(this.ToolStripMenuItemDiverGateSettings_Click);
            // 
            // toolStripSeparatorPreferences
            // 
            this.toolStripSeparatorPreferences.Name = "toolStripSeparatorPreferences";
            resources.ApplyResources(this.toolStripSeparatorPreferences, "toolStripSeparatorPreferences");
            // 
            // toolStripMenuItemPreferencesPumpTests
            // 
            this.toolStripMenuItemPreferencesPumpTests.Name = "toolStripMenuItemPreferencesPumpTests";
            resources.ApplyResources(this.toolStripMenuItemPreferencesPumpTests, "toolStripMenuItemPreferencesPumpTests");
            this.toolStripMenuItemPreferencesPumpTests.Click += new System.EventHandler(this.ToolStripMenuItemPreferencesPumpTests_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // toolStripMenuItemLanguages
            // 
            resources.ApplyResources(this.toolStripMenuItemLanguages, "toolStripMenuItemLanguages");
            this.toolStripMenuItemLanguages.Name = "toolStripMenuItemLanguages";
            // 
            // toolStripMenuItemImport
            // 
            this.toolStripMenuItemImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemImportDiverData,
            this.toolStripMenuItemImportLcoationSettings,
            this.toolStripMenuItemManualMeasurements,
            this.toolStripMenuItemImportBaroData,
            this.kNMIDataToolStripMenuItem,
            this.tooStripSeparatorImportDiverMatePocket,
            this.diverMateDiverPocketToolStripMenuItem,
            this.exampleDataToolStripMenuItem});
            this.toolStripMenuItemImport.Name = "toolStripMenuItemImport";
            resources.ApplyResources(this.toolStripMenuItemImport, "toolStripMenuItemImport");
            // 
            // toolStripMenuItemImportDiverData
            // 
            resources.ApplyResources(this.toolStripMenuItemImportDiverData, "toolStripMenuItemImportDiverData");
            this.toolStripMenuItemImportDiverData.Name = "toolStripMenuItemImportDiverData";
            this.toolStripMenuItemImportDiverData.Click += new System.EventHandler(this.ToolStripMenuItemImportDiverData_Click);
            // 
            // toolStripMenuItemImportLcoationSettings
            // 
            resources.ApplyResources(this.toolStripMenuItemImportLcoationSettings, "toolStripMenuItemImportLcoationSettings");
            this.toolStripMenuItemImportLcoationSettings.Name = "toolStripMenuItemImportLcoationSettings";
            this.toolStripMenuItemImportLcoationSettings.Click += new System.EventHandler(this.ToolStripMenuItemImportLocationSettings_Click);
            // 
            // toolStripMenuItemManualMeasurements
            // 
            resources.ApplyResources(this.toolStripMenuItemManualMeasurements, "toolStripMenuItemManualMeasurements");
            this.toolStripMenuItemManualMeasurements.Name = "toolStripMenuItemManualMeasurements";
            this.toolStripMenuItemManualMeasurements.Click += new System.EventHandler(this.ToolStripMenuItemManualMeasurements_Click);
            // 
            // toolStripMenuItemImportBaroData
            // 
            resources.ApplyResources(this.toolStripMenuItemImportBaroData, "toolStripMenuItemImportBaroData");
            this.toolStripMenuItemImportBaroData.Name = "toolStripMenuItemImportBaroData";
            this.toolStripMenuItemImportBaroData.Click += new System.EventHandler(this.ToolStripMenuItemImportBaroData_Click);
            // 
            // kNMIDataToolStripMenuItem
            // 
            resources.ApplyResources(this.kNMIDataToolStripMenuItem, "kNMIDataToolStripMenuItem");
            this.kNMIDataToolStripMenuItem.Name = "kNMIDataToolStripMenuItem";
            this.kNMIDataToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItemKNMIData_Click);
            // 
            // tooStripSeparatorImportDiverMatePocket
            // 
            this.tooStripSeparatorImportDiverMatePocket.Name = "tooStripSeparatorImportDiverMatePocket";
            resources.ApplyResources(this.tooStripSeparatorImportDiverMatePocket, "tooStripSeparatorImportDiverMatePocket");
            // 
            // diverMateDiverPocketToolStripMenuItem
            // 
            resources.ApplyResources(this.diverMateDiverPocketToolStripMenuItem, "diverMateDiverPocketToolStripMenuItem");
            this.diverMateDiverPocketToolStripMenuItem.Name = "diverMateDiverPocketToolStripMenuItem";
            this.diverMateDiverPocketToolStripMenuItem.Click += new System.EventHandler(this.DiverMateDiverPocketToolStripMenuItem_Click);
            // 
            // exampleDataToolStripMenuItem
            // 
            this.exampleDataToolStripMenuItem.Name = "exampleDataToolStripMenuItem";
            resources.ApplyResources(this.exampleDataToolStripMenuItem, "exampleDataToolStripMenuItem");
            this.exampleDataToolStripMenuItem.Click += new System.EventHandler(this.ExampleDataToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.diverDataToolStripMenuItem,
            this.monitoringPointsToolStripMenuItem,
            this.manualMeasurementsToolStripMenuItem,
            this.exportDiverSettingsToolStripMenuItem});
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            resources.ApplyResources(this.exportToolStripMenuItem, "exportToolStripMenuItem");
            // 
            // diverDataToolStripMenuItem
            // 
            resources.ApplyResources(this.diverDataToolStripMenuItem, "diverDataToolStripMenuItem");
            this.diverDataToolStripMenuItem.Name = "diverDataToolStripMenuItem";
            this.diverDataToolStripMenuItem.Click += new System.EventHandler(this.DiverDataToolStripMenuItem_Click);
            // 
            // monitoringPointsToolStripMenuItem
            // 
            resources.ApplyResources(this.monitoringPointsToolStripMenuItem, "monitoringPointsToolStripMenuItem");
            this.monitoringPointsToolStripMenuItem.Name = "monitoringPointsToolStripMenuItem";
            this.monitoringPointsToolStripMenuItem.Click += new System.EventHandler(this.MonitoringPointsToolStripMenuItem_Click);
            // 
            // manualMeasurementsToolStripMenuItem
            // 
            resources.ApplyResources(this.manualMeasurementsToolStripMenuItem, "manualMeasurementsToolStripMenuItem");
            this.manualMeasurementsToolStripMenuItem.Name = "manualMeasurementsToolStripMenuItem";
            this.manualMeasurementsToolStripMenuItem.Click += new System.EventHandler(this.ManualMeasurementsToolStripMenuItem_Click);
            // 
            // exportDiverSettingsToolStripMenuItem
            // 
            this.exportDiverSettingsToolStripMenuItem.Name = "exportDiverSettingsToolStripMenuItem";
            resources.ApplyResources(this.exportDiverSettingsToolStripMenuItem, "exportDiverSettingsToolStripMenuItem");
            this.exportDiverSettingsToolStripMenuItem.Click += new System.EventHandler(this.ExportDiverSettingsToolStripMenuItem_Click);
            // 
            // toolStripMenuItemDiverGate
            // 
            this.toolStripMenuItemDiverGate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scanToolStripMenuItem,
            this.dXTNetworksToolStripMenuItem,
            this.dXTInclusionListToolStripMenuItem,
            this.diverGateStaticToolStripMenuItem});
            this.toolStripMenuItemDiverGate.Name = "toolStripMenuItemDiverGate";
            resources.ApplyResources(this.toolStripMenuItemDiverGate, "toolStripMenuItemDiverGate");
            // 
            // scanToolStripMenuItem
            // 
            this.scanToolStripMenuItem.Name = "scanToolStripMenuItem";
            resources.ApplyResources(this.scanToolStripMenuItem, "scanToolStripMenuItem");
            this.scanToolStripMenuItem.Click += new System.EventHandler(this.ScanToolStripMenuItem_Click);
            // 
            // dXTNetworksToolStripMenuItem
            // 
            this.dXTNetworksToolStripMenuItem.Name = "dXTNetworksToolStripMenuItem";
            resources.ApplyResources(this.dXTNetworksToolStripMenuItem, "dXTNetworksToolStripMenuItem");
            this.dXTNetworksToolStripMenuItem.Click += new System.EventHandler(this.DXTNetworksToolStripMenuItem_Click);
            // 
            // dXTInclusionListToolStripMenuItem
            // 
            this.dXTInclusionListToolStripMenuItem.Name = "dXTInclusionListToolStripMenuItem";
            resources.ApplyResources(this.dXTInclusionListToolStripMenuItem, "dXTInclusionListToolStripMenuItem");
            this.dXTInclusionListToolStripMenuItem.Click += new System.EventHandler(this.DXTInclusionListToolStripMenuItem_Click);
            // 
            // diverGateStaticToolStripMenuItem
            // 
            this.diverGateStaticToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDgsScan,
            this.configuatorToolStripMenuItem,
            this.diverGateSToolStripMenuItem,
            this.diagonosticToolStripMenuItem});
            this.diverGateStaticToolStripMenuItem.Name = "diverGateStaticToolStripMenuItem";
            resources.ApplyResources(this.diverGateStaticToolStripMenuItem, "diverGateStaticToolStripMenuItem");
            // 
            // toolStripMenuItemDgsScan
            // 
            this.toolStripMenuItemDgsScan.Name = "toolStripMenuItemDgsScan";
            resources.ApplyResources(this.toolStripMenuItemDgsScan, "toolStripMenuItemDgsScan");
            this.toolStripMenuItemDgsScan.Click += new System.EventHandler(this.ToolStripButtonDiverGate_Click);
            // 
            // configuatorToolStripMenuItem
            // 
            this.configuatorToolStripMenuItem.Name = "configuatorToolStripMenuItem";
            resources.ApplyResources(this.configuatorToolStripMenuItem, "configuatorToolStripMenuItem");
            this.configuatorToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItemDGSConfigurator_Click);
            // 
            // diverGateSToolStripMenuItem
            // 
            this.diverGateSToolStripMenuItem.Name = "diverGateSToolStripMenuItem";
            resources.ApplyResources(this.diverGateSToolStripMenuItem, "diverGateSToolStripMenuItem");
            this.diverGateSToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItemDGSGSMRadioBandConfigurator_Click);
            // 
            // diagonosticToolStripMenuItem
            // 
            this.diagonosticToolStripMenuItem.Name = "diagonosticToolStripMenuItem";
            resources.ApplyResources(this.diagonosticToolStripMenuItem, "diagonosticToolStripMenuItem");
            this.diagonosticToolStripMenuItem.Click += new System.EventHandler(this.DiverGateSDiagnosticToolStripMenuItem_Click);
            // 
            // toolStripMenuItemHelp
            // 
            this.toolStripMenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemHelpHelp,
            this.toolStripMenuItemHelpAbout,
            this.toolStripMenuItemLicense,
            this.licenseToolStripMenuItem,
            this.toolStripSeparator2,
            this.searchForUpdatesToolStripMenuItem,
            this.toolStripMenuItemWelcomeToDiverOffice,
            this.toolStripMenuItemLineCheckUpdates,
            this.logFileFolderToolStripMenuItem,
            this.databaseFolderToolStripMenuItem});
            this.toolStripMenuItemHelp.Name = "toolStripMenuItemHelp";
            resources.ApplyResources(this.toolStripMenuItemHelp, "toolStripMenuItemHelp");
            // 
            // toolStripMenuItemHelpHelp
            // 
            resources.ApplyResources(this.toolStripMenuItemHelpHelp, "toolStripMenuItemHelpHelp");
            this.toolStripMenuItemHelpHelp.Name = "toolStripMenuItemHelpHelp";
            this.toolStripMenuItemHelpHelp.Click += new System.EventHandler(this.ToolStripMenuItemHelpHelp_Click);
            // 
            // toolStripMenuItemHelpAbout
            // 
            resources.ApplyResources(this.toolStripMenuItemHelpAbout, "toolStripMenuItemHelpAbout");
            this.toolStripMenuItemHelpAbout.Name = "toolStripMenuItemHelpAbout";
            this.toolStripMenuItemHelpAbout.Click += new System.EventHandler(this.ToolStripMenuItemHelpAbout_Click);
            // 
            // toolStripMenuItemLicense
            // 
            this.toolStripMenuItemLicense.Name = "toolStripMenuItemLicense";
            resources.ApplyResources(this.toolStripMenuItemLicense, "toolStripMenuItemLicense");
            // 
            // licenseToolStripMenuItem
            // 
            resources.ApplyResources(this.licenseToolStripMenuItem, "licenseToolStripMenuItem");
            this.licenseToolStripMenuItem.Name = "licenseToolStripMenuItem";
            this.licenseToolStripMenuItem.Click += new System.EventHandler(this.LicenseToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // searchForUpdatesToolStripMenuItem
            // 
            resources.ApplyResources(this.searchForUpdatesToolStripMenuItem, "searchForUpdatesToolStripMenuItem");
            this.searchForUpdatesToolStripMenuItem.Name = "searchForUpdatesToolStripMenuItem";
            this.searchForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.SearchForUpdatesToolStripMenuItem_Click);
            // 
            // toolStripMenuItemWelcomeToDiverOffice
            // 
            this.toolStripMenuItemWelcomeToDiverOffice.Name = "toolStripMenuItemWelcomeToDiverOffice";
            resources.ApplyResources(this.toolStripMenuItemWelcomeToDiverOffice, "toolStripMenuItemWelcomeToDiverOffice");
            this.toolStripMenuItemWelcomeToDiverOffice.Click += new System.EventHandler(this.ToolStripMenuItemWelcomeToDiverOffice_Click);
            // 
            // toolStripMenuItemLineCheckUpdates
            // 
            this.toolStripMenuItemLineCheckUpdates.Name = "toolStripMenuItemLineCheckUpdates";
            resources.ApplyResources(this.toolStripMenuItemLineCheckUpdates, "toolStripMenuItemLineCheckUpdates");
            // 
            // logFileFolderToolStripMenuItem
            // 
            this.logFileFolderToolStripMenuItem.Image = global::DiverOffice.Gui.Properties.Resources.Log_16x;
            resources.ApplyResources(this.logFileFolderToolStripMenuItem, "logFileFolderToolStripMenuItem");
            this.logFileFolderToolStripMenuItem.Name = "logFileFolderToolStripMenuItem";
            this.logFileFolderToolStripMenuItem.Click += new System.EventHandler(this.LogFileFolderToolStripMenuItem_Click);
            // 
            // databaseFolderToolStripMenuItem
            // 
            this.databaseFolderToolStripMenuItem.Image = global::DiverOffice.Gui.Properties.Resources.Database_16x;
            resources.ApplyResources(this.databaseFolderToolStripMenuItem, "databaseFolderToolStripMenuItem");
            this.databaseFolderToolStripMenuItem.Name = "databaseFolderToolStripMenuItem";
            this.databaseFolderToolStripMenuItem.Click += new System.EventHandler(this.DatabaseFolderToolStripMenuItem_Click);
            // 
            // toolStripMain
            // 
            this.toolStripMain.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonNew,
            this.toolStripButtonOpen,
            this.toolStripSeparatorOpenRefresh,
            this.toolStripButtonRefresh,
            this.toolStripSeparatorDiver,
            this.toolStripButtonDiver,
            this.toolStripButtonDiverGate,
            this.toolStripSeparatorData,
            this.toolStripButtonBarocomp,
            this.toolStripButtonData,
            this.toolStripSeparatorHelp,
            this.toolStripButtonHelp});
            resources.ApplyResources(this.toolStripMain, "toolStripMain");
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.DoubleClick += new System.EventHandler(this.ToolStripMain_DoubleClick);
            // 
            // toolStripButtonNew
            // 
            resources.ApplyResources(this.toolStripButtonNew, "toolStripButtonNew");
            this.toolStripButtonNew.Name = "toolStripButtonNew";
            this.toolStripButtonNew.Click += new System.EventHandler(this.ToolStripButtonNew_Click);
            // 
            // toolStripButtonOpen
            // 
            resources.ApplyResources(this.toolStripButtonOpen, "toolStripButtonOpen");
            this.toolStripButtonOpen.Name = "toolStripButtonOpen";
            this.toolStripButtonOpen.Click += new System.EventHandler(this.ToolStripButtonOpen_Click);
            // 
            // toolStripSeparatorOpenRefresh
            // 
            this.toolStripSeparatorOpenRefresh.Name = "toolStripSeparatorOpenRefresh";
            resources.ApplyResources(this.toolStripSeparatorOpenRefresh, "toolStripSeparatorOpenRefresh");
            // 
            // toolStripButtonRefresh
            // 
            resources.ApplyResources(this.toolStripButtonRefresh, "toolStripButtonRefresh");
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.toolStripButtonRefresh.Click += new System.EventHandler(this.ToolStripButtonRefresh_Click);
            // 
            // toolStripSeparatorDiver
            // 
            this.toolStripSeparatorDiver.Name = "toolStripSeparatorDiver";
            resources.ApplyResources(this.toolStripSeparatorDiver, "toolStripSeparatorDiver");
            // 
            // toolStripButtonDiver
            // 
            resources.ApplyResources(this.toolStripButtonDiver, "toolStripButtonDiver");
            this.toolStripButtonDiver.Name = "toolStripButtonDiver";
            this.toolStripButtonDiver.Click += new System.EventHandler(this.ToolStripButtonDiver_Click);
            // 
            // toolStripButtonDiverGate
            // 
            resources.ApplyResources(this.toolStripButtonDiverGate, "toolStripButtonDiverGate");
            this.toolStripButtonDiverGate.Name = "toolStripButtonDiverGate";
            this.toolStripButtonDiverGate.Click += new System.EventHandler(this.ToolStripButtonDiverGate_Click);
            // 
            // toolStripSeparatorData
            // 
            this.toolStripSeparatorData.Name = "toolStripSeparatorData";
            resources.ApplyResources(this.toolStripSeparatorData, "toolStripSeparatorData");
            // 
            // toolStripButtonBarocomp
            // 
            resources.ApplyResources(this.toolStripButtonBarocomp, "toolStripButtonBarocomp");
            this.toolStripButtonBarocomp.Name = "toolStripButtonBarocomp";
            this.toolStripButtonBarocomp.Click += new System.EventHandler(this.ToolStripButtonBarocomp_Click);
            // 
            // toolStripButtonData
            // 
            resources.ApplyResources(this.toolStripButtonData, "toolStripButtonData");
            this.toolStripButtonData.Name = "toolStripButtonData";
            this.toolStripButtonData.Click += new System.EventHandler(this.ToolStripButtonData_Click);
            // 
            // toolStripSeparatorHelp
            // 
            this.toolStripSeparatorHelp.Name = "toolStripSeparatorHelp";
            resources.ApplyResources(this.toolStripSeparatorHelp, "toolStripSeparatorHelp");
            // 
            // toolStripButtonHelp
            // 
            resources.ApplyResources(this.toolStripButtonHelp, "toolStripButtonHelp");
            this.toolStripButtonHelp.Name = "toolStripButtonHelp";
            this.toolStripButtonHelp.Click += new System.EventHandler(this.ToolStripButtonHelp_Click);
            // 
            // splitterTreeView
            // 
            this.splitterTreeView.BackColor = System.Drawing.SystemColors.ControlText;
            this.splitterTreeView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.splitterTreeView, "splitterTreeView");
            this.splitterTreeView.Name = "splitterTreeView";
            this.splitterTreeView.TabStop = false;
            // 
            // panelUserControl
            // 
            resources.ApplyResources(this.panelUserControl, "panelUserControl");
            this.panelUserControl.Name = "panelUserControl";
            // 
            // contextMenuStripLocationSetting
            // 
            this.contextMenuStripLocationSetting.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStripLocationSetting.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDeleteLocation,
            this.setAsBaroForAllToolStripMenuItem});
            this.contextMenuStripLocationSetting.Name = "settingContextMenuStrip";
            resources.ApplyResources(this.contextMenuStripLocationSetting, "contextMenuStripLocationSetting");
            // 
            // toolStripMenuItemDeleteLocation
            // 
            resources.ApplyResources(this.toolStripMenuItemDeleteLocation, "toolStripMenuItemDeleteLocation");
            this.toolStripMenuItemDeleteLocation.Name = "toolStripMenuItemDeleteLocation";
            this.toolStripMenuItemDeleteLocation.Click += new System.EventHandler(this.ToolStripMenuItemDeleteLocation_Click);
            // 
            // setAsBaroForAllToolStripMenuItem
            // 
            this.setAsBaroForAllToolStripMenuItem.Name = "setAsBaroForAllToolStripMenuItem";
            resources.ApplyResources(this.setAsBaroForAllToolStripMenuItem, "setAsBaroForAllToolStripMenuItem");
            this.setAsBaroForAllToolStripMenuItem.Click += new System.EventHandler(this.SetAsBaroForAllToolStripMenuItem_Click);
            // 
            // contextMenuStripDataSeries
            // 
            this.contextMenuStripDataSeries.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStripDataSeries.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCompensate,
            this.toolStripMenuItemExport,
            this.toolStripMenuItemDelete});
            this.contextMenuStripDataSeries.Name = "contextMenuStripDataSeries";
            resources.ApplyResources(this.contextMenuStripDataSeries, "contextMenuStripDataSeries");
            // 
            // toolStripMenuItemCompensate
            // 
            resources.ApplyResources(this.toolStripMenuItemCompensate, "toolStripMenuItemCompensate");
            this.toolStripMenuItemCompensate.Name = "toolStripMenuItemCompensate";
            this.toolStripMenuItemCompensate.Click += new System.EventHandler(this.ToolStripMenuItemCompensate_Click);
            // 
            // toolStripMenuItemExport
            // 
            resources.ApplyResources(this.toolStripMenuItemExport, "toolStripMenuItemExport");
            this.toolStripMenuItemExport.Name = "toolStripMenuItemExport";
            this.toolStripMenuItemExport.Click += new System.EventHandler(this.ToolStripMenuItemExport_Click);
            // 
            // toolStripMenuItemDelete
            // 
            resources.ApplyResources(this.toolStripMenuItemDelete, "toolStripMenuItemDelete");
            this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
            this.toolStripMenuItemDelete.Click += new System.EventHandler(this.ToolStripMenuItemDelete_Click);
            // 
            // contextMenuStripProject
            // 
            this.contextMenuStripProject.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStripProject.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemRename,
            this.toolStripSeparator1,
            this.colapseAllToolStripMenuItem,
            this.expandAllToolStripMenuItem,
            this.toolStripSeparatorContextMenuAddMonitoringPoint,
            this.toolStripMenuItemAddLocation,
            this.mergeAllTimeSeriesToolStripMenuItem,
            this.sortToolStripMenuItem});
            this.contextMenuStripProject.Name = "contextMenuStripProject";
            resources.ApplyResources(this.contextMenuStripProject, "contextMenuStripProject");
            // 
            // toolStripMenuItemRename
            // 
            this.toolStripMenuItemRename.Image = global::DiverOffice.Gui.Properties.Resources.Rename_16x;
            this.toolStripMenuItemRename.Name = "toolStripMenuItemRename";
            resources.ApplyResources(this.toolStripMenuItemRename, "toolStripMenuItemRename");
            this.toolStripMenuItemRename.Click += new System.EventHandler(this.ToolStripMenuItemRename_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // colapseAllToolStripMenuItem
            // 
            this.colapseAllToolStripMenuItem.Name = "colapseAllToolStripMenuItem";
            resources.ApplyResources(this.colapseAllToolStripMenuItem, "colapseAllToolStripMenuItem");
            this.colapseAllToolStripMenuItem.Click += new System.EventHandler(this.CollapseAllToolStripMenuItem_Click);
            // 
            // expandAllToolStripMenuItem
            // 
            this.expandAllToolStripMenuItem.Name = "expandAllToolStripMenuItem";
            resources.ApplyResources(this.expandAllToolStripMenuItem, "expandAllToolStripMenuItem");
            this.expandAllToolStripMenuItem.Click += new System.EventHandler(this.ExpandAllToolStripMenuItem_Click);
            // 
            // toolStripSeparatorContextMenuAddMonitoringPoint
            // 
            this.toolStripSeparatorContextMenuAddMonitoringPoint.Name = "toolStripSeparatorContextMenuAddMonitoringPoint";
            resources.ApplyResources(this.toolStripSeparatorContextMenuAddMonitoringPoint, "toolStripSeparatorContextMenuAddMonitoringPoint");
            // 
            // toolStripMenuItemAddLocation
            // 
            resources.ApplyResources(this.toolStripMenuItemAddLocation, "toolStripMenuItemAddLocation");
            this.toolStripMenuItemAddLocation.Name = "toolStripMenuItemAddLocation";
            this.toolStripMenuItemAddLocation.Click += new System.EventHandler(this.ToolStripMenuItemAddLocation_Click);
            // 
            // mergeAllTimeSeriesToolStripMenuItem
            // 
            resources.ApplyResources(this.mergeAllTimeSeriesToolStripMenuItem, "mergeAllTimeSeriesToolStripMenuItem");
            this.mergeAllTimeSeriesToolStripMenuItem.Name = "mergeAllTimeSeriesToolStripMenuItem";
            this.mergeAllTimeSeriesToolStripMenuItem.Click += new System.EventHandler(this.MergeTimeSeriesToolStripMenuItem_Click);
            // 
            // sortToolStripMenuItem
            // 
            this.sortToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nameToolStripMenuItem,
            this.nameDescendingToolStripMenuItem,
            this.diverFieldSequenceNumberToolStripMenuItem});
            this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
            resources.ApplyResources(this.sortToolStripMenuItem, "sortToolStripMenuItem");
            // 
            // nameToolStripMenuItem
            // 
            resources.ApplyResources(this.nameToolStripMenuItem, "nameToolStripMenuItem");
            this.nameToolStripMenuItem.Name = "nameToolStripMenuItem";
            this.nameToolStripMenuItem.Click += new System.EventHandler(this.NameAscendingToolStripMenuItem_Click);
            // 
            // nameDescendingToolStripMenuItem
            // 
            resources.ApplyResources(this.nameDescendingToolStripMenuItem, "nameDescendingToolStripMenuItem");
            this.nameDescendingToolStripMenuItem.Name = "nameDescendingToolStripMenuItem";
            this.nameDescendingToolStripMenuItem.Click += new System.EventHandler(this.NameDescendingToolStripMenuItem_Click);
            // 
            // diverFieldSequenceNumberToolStripMenuItem
            // 
            this.diverFieldSequenceNumberToolStripMenuItem.Name = "diverFieldSequenceNumberToolStripMenuItem";
            resources.ApplyResources(this.diverFieldSequenceNumberToolStripMenuItem, "diverFieldSequenceNumberToolStripMenuItem");
            this.diverFieldSequenceNumberToolStripMenuItem.Click += new System.EventHandler(this.DiverFieldSequenceNumberToolStripMenuItem_Click);
            // 
            // contextMenuStripManualMeas
            // 
            this.contextMenuStripManualMeas.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStripManualMeas.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewManualMeasurementtoolStripMenuItem,
            this.exportToFileToolStripMenuItem});
            this.contextMenuStripManualMeas.Name = "contextMenuStripAdd";
            resources.ApplyResources(this.contextMenuStripManualMeas, "contextMenuStripManualMeas");
            // 
            // NewManualMeasurementtoolStripMenuItem
            // 
            this.NewManualMeasurementtoolStripMenuItem.Name = "NewManualMeasurementtoolStripMenuItem";
            resources.ApplyResources(this.NewManualMeasurementtoolStripMenuItem, "NewManualMeasurementtoolStripMenuItem");
            this.NewManualMeasurementtoolStripMenuItem.Click += new System.EventHandler(this.NewManualMeasurementtoolStripMenuItem_Click);
            // 
            // exportToFileToolStripMenuItem
            // 
            this.exportToFileToolStripMenuItem.Name = "exportToFileToolStripMenuItem";
            resources.ApplyResources(this.exportToFileToolStripMenuItem, "exportToFileToolStripMenuItem");
            this.exportToFileToolStripMenuItem.Click += new System.EventHandler(this.ExportToFileToolStripMenuItem_Click);
            // 
            // panelLeft
            // 
            this.panelLeft.Controls.Add(this.treeViewBrowser);
            this.panelLeft.Controls.Add(this.panelSearch);
            resources.ApplyResources(this.panelLeft, "panelLeft");
            this.panelLeft.Name = "panelLeft";
            // 
            // treeViewBrowser
            // 
            this.treeViewBrowser.AllowDrop = true;
            resources.ApplyResources(this.treeViewBrowser, "treeViewBrowser");
            this.treeViewBrowser.HideSelection = false;
            this.treeViewBrowser.HotTracking = true;
            this.treeViewBrowser.ItemHeight = 18;
            this.treeViewBrowser.Name = "treeViewBrowser";
            this.treeViewBrowser.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.TreeViewBrowser_AfterLabelEdit);
            this.treeViewBrowser.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeViewBrowser_BeforeExpand);
            this.treeViewBrowser.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TreeViewBrowser_ItemDrag);
            this.treeViewBrowser.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewBrowser_AfterSelect);
            this.treeViewBrowser.DragDrop += new System.Windows.Forms.DragEventHandler(this.TreeViewBrowser_DragDrop);
            this.treeViewBrowser.DragEnter += new System.Windows.Forms.DragEventHandler(this.TreeViewBrowser_DragEnter);
            this.treeViewBrowser.DragOver += new System.Windows.Forms.DragEventHandler(this.TreeViewBrowser_DragOver);
            this.treeViewBrowser.DragLeave += new System.EventHandler(this.TreeViewBrowser_DragLeave);
            this.treeViewBrowser.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TreeViewBrowser_KeyDown);
            this.treeViewBrowser.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TreeViewBrowser_MouseClick);
            // 
            // panelSearch
            // 
            this.panelSearch.Controls.Add(this.buttonSearch);
            this.panelSearch.Controls.Add(this.textBoxSearch);
            resources.ApplyResources(this.panelSearch, "panelSearch");
            this.panelSearch.Name = "panelSearch";
            // 
            // buttonSearch
            // 
            resources.ApplyResources(this.buttonSearch, "buttonSearch");
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.ButtonSearch_Click);
            // 
            // textBoxSearch
            // 
            resources.ApplyResources(this.textBoxSearch, "textBoxSearch");
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.TextChanged += new System.EventHandler(this.TextBoxSearch_TextChanged);
            this.textBoxSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBoxSearch_KeyDown);
            // 
            // contextMenuDataFolder
            // 
            this.contextMenuDataFolder.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuDataFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mergeLocationTimeSeriesToolStripMenuItem});
            this.contextMenuDataFolder.Name = "contextMenuDataFolder";
            resources.ApplyResources(this.contextMenuDataFolder, "contextMenuDataFolder");
            // 
            // mergeLocationTimeSeriesToolStripMenuItem
            // 
            resources.ApplyResources(this.mergeLocationTimeSeriesToolStripMenuItem, "mergeLocationTimeSeriesToolStripMenuItem");
            this.mergeLocationTimeSeriesToolStripMenuItem.Name = "mergeLocationTimeSeriesToolStripMenuItem";
            this.mergeLocationTimeSeriesToolStripMenuItem.Click += new System.EventHandler(this.MergeLocationTimeSeriesToolStripMenuItem_Click);
            // 
            // toolStripStatusLabelIcon
            // 
            this.toolStripStatusLabelIcon.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripStatusLabelIcon.Name = "toolStripStatusLabelIcon";
            resources.ApplyResources(this.toolStripStatusLabelIcon, "toolStripStatusLabelIcon");
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Margin = new System.Windows.Forms.Padding(10, 3, 1, 3);
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
            // 
            // toolStripStatusLabelDownloadInfo
            // 
            this.toolStripStatusLabelDownloadInfo.Name = "toolStripStatusLabelDownloadInfo";
            resources.ApplyResources(this.toolStripStatusLabelDownloadInfo, "toolStripStatusLabelDownloadInfo");
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            resources.ApplyResources(this.toolStripStatusLabel, "toolStripStatusLabel");
            // 
            // statusbar
            // 
            this.statusbar.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelIcon,
            this.toolStripProgressBar,
            this.toolStripStatusLabelDownloadInfo,
            this.toolStripStatusLabel});
            resources.ApplyResources(this.statusbar, "statusbar");
            this.statusbar.Name = "statusbar";
            // 
            // FormMainWindow
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelUserControl);
            this.Controls.Add(this.splitterTreeView);
            this.Controls.Add(this.panelLeft);
            this.Controls.Add(this.toolStripMain);
            this.Controls.Add(this.menuStripMain);
            this.Controls.Add(this.statusbar);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStripMain;
            this.Name = "FormMainWindow";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMainWindow_FormClosing);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FormMainWindow_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FormMainWindow_DragEnter);
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.contextMenuStripLocationSetting.ResumeLayout(false);
            this.contextMenuStripDataSeries.ResumeLayout(false);
            this.contextMenuStripProject.ResumeLayout(false);
            this.contextMenuStripManualMeas.ResumeLayout(false);
            this.panelLeft.ResumeLayout(false);
            this.panelSearch.ResumeLayout(false);
            this.panelSearch.PerformLayout();
            this.contextMenuDataFolder.ResumeLayout(false);
            this.statusbar.ResumeLayout(false);
            this.statusbar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
