/*
 * Handles startup for the main window. The constructor checks that the database folder, the log
 * folder and the database file can be read and written, then either starts a splash screen on its
 * own thread or exits the process. OnLoad verifies the license against an embedded certificate and
 * runs LoadMainForm, which subscribes to events, ensures the database exists, sets the UI culture,
 * and builds the designer controls and the six docked editor controls. After that, OnLoad handles
 * first-launch settings and imports any files passed on the command line. Painting is suppressed
 * while the static splash field is set, and Main upgrades user settings before handing the
 * arguments to a single-instance controller.
 */
using DiverOffice.BL;
using DiverOffice.Gui.Controls;
using DiverOffice.Gui.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Draretor.DiverOffice.License;
using Draretor.DiverOffice.License.Core;

namespace DiverOffice.Gui
{
    public partial class FormMainWindow : Form
    {
        const int NOTIMESERIESSELECTED = -1;
        //////////////////////////////////////////////////////////////////////////////
        private CancellationTokenSource m_cancellationTokenSource;

        #region WIN32 API
        /// <summary>
        /// Win32 message number for a paste operation, 0x0302 as defined by the Windows API, in the
        /// form it appears in Message.Msg inside a window procedure.
        /// </summary>
        public const int WM_PASTE = 0x0302;

        /// <summary>
        /// Win32 imports from user32.dll: SetForegroundWindow activates a window by handle,
        /// ShowWindowAsync changes its show state without waiting for the owning thread, and
        /// IsIconic reports whether the window is minimized; each returns the Win32 BOOL as a bool.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "ShowWindowAsync")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll", EntryPoint = "IsIconic")]
        private static extern bool IsIconic(IntPtr hWnd);
        #endregion

        private System.Windows.Forms.UserControl m_activitedUserControl = null;
        private TreeViewSortOrder m_treeViewSortOrder = TreeViewSortOrder.NameAsc;
        LinkedList<TreeNode> m_foundTreeNodesAfterSearch = new LinkedList<TreeNode>();
        private TreeNode m_selectedNode = null;
        private TreeNode m_clickedNode = null;
        private TreeNode m_prevNode = null;
        private bool m_forceDiverDataToExpand = false; // Some times we need to force Divers Data to expand
        private bool m_eventsTreeViewBrowserDisabled = false;
        private bool m_eventTreeViewBrowserBeforeExpandDisabled = false;
        /// <summary>
        /// Editor controls created in AddUserControls; each one is docked to fill panelUserControl,
        /// so all six share the same area, stacked in z-order.
        /// </summary>
        public UserControlProject UserControlProjectEditor { get; set; }
        public UserControlLocation UserControlLocation { get; set; }
        public UserControlManualMeasurements UserControlManualMeasurements { get; set; }
        public UserControlDiverFieldSettings UserControlDiverFieldSettings { get; set; }
        public UserControlLoggerSettings UserControlLoggerSettings { get; set; }
        public UserControlDataView UserControlDataViewer { get; set; }

        //////////////////////////////////////////////////////////////////////////////
        // Controls
        private IContainer components;
        /// <summary>
        /// Designer-managed control fields. Like any field they start as null, and LoadMainForm
        /// calls InitializeComponent to create them, so code that runs before that call must not
        /// use them.
        /// </summary>
        private MenuStrip menuStripMain;
        private ToolStripMenuItem toolStripMenuItemProject;
        private ToolStripMenuItem toolStripMenuItemView;
        private ToolStripMenuItem toolStripMenuItemPreferences;
        private ToolStripMenuItem toolStripMenuItemProjectNew;
        private ToolStripMenuItem toolStripMenuItemProjectOpen;
        private ToolStripMenuItem toolStripMenuItemProjectDelete;
        private ToolStripMenuItem toolStripMenuItemImport;
        private ToolStripMenuItem toolStripMenuItemHelp;
        private ToolStrip toolStripMain;
        private ToolStripButton toolStripButtonNew;
        private ToolStripButton toolStripButtonOpen;
        private ToolStripSeparator toolStripSeparatorOpenRefresh;
        private ToolStripButton toolStripButtonDiver;
        private ToolStripButton toolStripButtonData;
        private ToolStripSeparator toolStripSeparatorHelp;
        private ToolStripButton toolStripButtonHelp;
        private Splitter splitterTreeView;
        private ToolStripMenuItem toolStripMenuItemViewDiver;
        private ToolStripSeparator toolStripSeparatorView;
        private ToolStripMenuItem toolStripMenuItemViewData;
        private ToolStripMenuItem toolStripMenuItemPreferencesUnits;
        private ToolStripMenuItem toolStripMenuItemPreferencesComm;
        private ToolStripSeparator toolStripSeparatorPreferences;
        private ToolStripMenuItem toolStripMenuItemPreferencesPumpTests;
        private ToolStripMenuItem toolStripMenuItemImportDiverData;
        private ToolStripSeparator tooStripSeparatorImportDiverMatePocket;
        private ToolStripMenuItem toolStripMenuItemHelpHelp;
        private ToolStripMenuItem toolStripMenuItemHelpAbout;
        private ToolStripMenuItem toolStripMenuItemProjectSettings;
        private ToolStripSeparator toolStripSeparatorProjectExit;
        private ToolStripMenuItem toolStripMenuItemProjectExit;
        private Panel panelUserControl;
        private ContextMenuStrip contextMenuStripLocationSetting;
        private ToolStripMenuItem toolStripMenuItemDeleteLocation;
        private ContextMenuStrip contextMenuStripDataSeries;
        private ToolStripMenuItem toolStripMenuItemCompensate;
        private ToolStripMenuItem toolStripMenuItemExport;
        private ToolStripMenuItem toolStripMenuItemDelete;
        private ToolStripSeparator toolStripSeparatorData;
        private ToolStripButton toolStripButtonBarocomp;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItemLanguages;
        private ToolStripMenuItem diverMateDiverPocketToolStripMenuItem;
        private ContextMenuStrip contextMenuStripProject;
        private ToolStripMenuItem colapseAllToolStripMenuItem;
        private ToolStripMenuItem expandAllToolStripMenuItem;
        private ContextMenuStrip contextMenuStripManualMeas;
        private ToolStripSeparator toolStripSeparatorContextMenuAddMonitoringPoint;
        private ToolStripMenuItem toolStripMenuItemAddLocation;
        private Panel panelLeft;
        private TreeView treeViewBrowser;
        private ToolStripButton toolStripButtonRefresh;
        private ToolStripSeparator toolStripSeparatorDiver;
        private ToolStripMenuItem mergeAllTimeSeriesToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItemLicense;
        private ToolStripMenuItem searchForUpdatesToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItemLineCheckUpdates;
        private ContextMenuStrip contextMenuDataFolder;
        private ToolStripMenuItem mergeLocationTimeSeriesToolStripMenuItem;
        private ToolStripButton toolStripButtonDiverGate;
        private ToolStripMenuItem toolStripMenuItemViewDiverGate;
        private ToolStripMenuItem toolStripMenuItemDiverGateSettings;
        private ToolStripMenuItem toolStripMenuItemWelcomeToDiverOffice;
        private Panel panelSearch;
        private Button buttonSearch;
        private TextBox textBoxSearch;
        private ToolStripMenuItem exampleDataToolStripMenuItem;
        private ToolStripSeparator toolStripSeparatorProjectNewOpenDelete;
        private ToolStripMenuItem toolStripMenuItemManualMeasurements;
        private ToolStripMenuItem NewManualMeasurementtoolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItemImportBaroData;
        private ToolStripMenuItem diverGateStaticToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItemDgsScan;
        private ToolStripMenuItem configuatorToolStripMenuItem;
        private ToolStripMenuItem diagonosticToolStripMenuItem;
        private ToolStripMenuItem kNMIDataToolStripMenuItem;
        private ToolStripMenuItem diverGateSToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItemDiverGate;
        private ToolStripMenuItem dXTInclusionListToolStripMenuItem;
        private ToolStripMenuItem licenseToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItemImportLcoationSettings;
        private ToolStripMenuItem dXTNetworksToolStripMenuItem;
        private ToolStripMenuItem scanToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItemRename;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem exportToFileToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripMenuItem manualMeasurementsToolStripMenuItem;
        private ToolStripMenuItem diverDataToolStripMenuItem;
        private ToolStripMenuItem monitoringPointsToolStripMenuItem;
        private ToolStripMenuItem sortToolStripMenuItem;
        private ToolStripMenuItem nameToolStripMenuItem;
        private ToolStripMenuItem nameDescendingToolStripMenuItem;
        private ToolStripMenuItem diverFieldSequenceNumberToolStripMenuItem;
        private ToolStripMenuItem diverHUBToolStripMenuItem;
        private ToolStripMenuItem downloadToolStripMenuItem;
        private ToolStripMenuItem uploadToolStripMenuItem;
        private ToolStripSeparator toolStripSeparatorDiverHub;
        private ToolStripMenuItem exportDiverSettingsToolStripMenuItem;
        private ToolStripStatusLabel toolStripStatusLabelIcon;
        /// <summary>
        /// Public, unlike most of the control fields, so code outside this form can move the
        /// status-bar progress bar and set the download text.
        /// </summary>
        public ToolStripProgressBar toolStripProgressBar;
        public ToolStripStatusLabel toolStripStatusLabelDownloadInfo;
        private ToolStripStatusLabel toolStripStatusLabel;
        private StatusStrip statusbar;
        private ToolStripMenuItem logFileFolderToolStripMenuItem;
        private ToolStripMenuItem defaultBaroCompensationOptionsToolStripMenuItem;
        private ToolStripMenuItem setAsBaroForAllToolStripMenuItem;
        private ToolStripMenuItem databaseFolderToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;

        //////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Public constructor
        /// </summary>
        public FormMainWindow()
        {
            // Check if write/read in database folder and logfile folder
            if (CanAccessFolder("DatabaseFolder") && CanAccessFolder("LogfileFolder") && CanReadWriteDatabaseFile())
            {
                // All three checks must pass. The && chain short-circuits, so the first failed
                // check stops the later ones and only its message box appears. The splash gets its
                // own thread because ShowDialog blocks until the splash closes; this leaves the
                // constructor free to return and the main window free to load.
                splashThread = new Thread(new ThreadStart(StartSplash));
                splashThread.Start();
            }
            else
            {
                // Environment.Exit ends the process at once with exit code 0, before any load or
                // message loop runs; the failed check has already shown its own message box.
                nLogger.Info("FormMainWindow(): Exit - Cannot access DatabaseFolder and/or LogfileFolder");
                Environment.Exit(0);
            }
        }
        //////////////////////////////////////////////////////////////////////////////
        private static Draretor.DiverOffice.License.Core.LicenseStatus VerifyLicense()
        {
            // Copies the embedded certificate resource into the static _certPublicKeyData on every
            // call, then uses it to parse license.lic from the application data folder. If the
            // file exists, both ApplicationController.License and LicenseStatus come from the
            // parser; if it is missing, only the status is set to Invalid and License is left as
            // it was. The return value is the same status that is stored on the controller.
            using (var stream = new MemoryStream())
            {
                _assembly.GetManifestResourceStream("DiverOffice.Gui.LicenseVerify.cer").CopyTo(stream);
                _certPublicKeyData = stream.ToArray();
            }

            string licenseLicFilePath = Path.Combine(ApplicationController.GetApplicationDataPath(), "license.lic");
            if (File.Exists(licenseLicFilePath))
            {
                LicenseStatus licenseStatus;
                // The whole file text is passed as a base-64 string, and the parser reports its
                // outcome through the out parameter, which the next line copies to the controller.
                ApplicationController.License = (DraretorLicense)LicenseHandler.ParseLicenseFromBASE64String(typeof(DraretorLicense), File.ReadAllText(licenseLicFilePath), _certPublicKeyData, out licenseStatus);
                ApplicationController.LicenseStatus = licenseStatus;
            }
            else
            {
                ApplicationController.LicenseStatus = LicenseStatus.Invalid;
            }

            return ApplicationController.LicenseStatus;
        }
        //////////////////////////////////////////////////////////////////////////////

        private void AddUserControls()
        {
            // Builds the six editor controls the same way: add each to panelUserControl, apply the
            // form's localized resources stored under its lower-camel-case key, then set the arrow
            // cursor, the name and fill docking. panelUserControl must already exist, so this has
            // to run after InitializeComponent.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormMainWindow));

            UserControlProjectEditor = new UserControlProject();
            panelUserControl.Controls.Add(UserControlProjectEditor);
            resources.ApplyResources(UserControlProjectEditor, "userControlProjectEditor");
            UserControlProjectEditor.Cursor = Cursors.Arrow;
            UserControlProjectEditor.Name = "userControlProjectEditor";
            UserControlProjectEditor.Dock = DockStyle.Fill;

            UserControlLocation = new UserControlLocation();
            panelUserControl.Controls.Add(UserControlLocation);
            resources.ApplyResources(UserControlLocation, "userControlLocation");
            UserControlLocation.Cursor = Cursors.Arrow;
            UserControlLocation.Name = "userControlLocation";
            UserControlLocation.Dock = DockStyle.Fill;

            UserControlManualMeasurements = new UserControlManualMeasurements();
            panelUserControl.Controls.Add(UserControlManualMeasurements);
            resources.ApplyResources(UserControlManualMeasurements, "userControlManualMeasurements");
            UserControlManualMeasurements.Cursor = Cursors.Arrow;
            UserControlManualMeasurements.Name = "userControlManualMeasurements";
            UserControlManualMeasurements.Dock = DockStyle.Fill;

            UserControlLoggerSettings = new UserControlLoggerSettings();
            panelUserControl.Controls.Add(UserControlLoggerSettings);
            resources.ApplyResources(UserControlLoggerSettings, "userControlLoggerSettings");
            UserControlLoggerSettings.Cursor = Cursors.Arrow;
            UserControlLoggerSettings.Name = "userControlLoggerSettings";
            UserControlLoggerSettings.Dock = DockStyle.Fill;

            UserControlDiverFieldSettings = new UserControlDiverFieldSettings();
            panelUserControl.Controls.Add(UserControlDiverFieldSettings);
            resources.ApplyResources(UserControlDiverFieldSettings, "userControlDiverFieldSettings");
            UserControlDiverFieldSettings.Cursor = Cursors.Arrow;
            UserControlDiverFieldSettings.Name = "userControlDiverFieldSettings";
            UserControlDiverFieldSettings.Dock = DockStyle.Fill;

            UserControlDataViewer = new UserControlDataView();
            panelUserControl.Controls.Add(UserControlDataViewer);
            resources.ApplyResources(UserControlDataViewer, "userControlDataViewer");
            UserControlDataViewer.Cursor = Cursors.Arrow;
            UserControlDataViewer.Name = "userControlDataViewer";
            UserControlDataViewer.Dock = DockStyle.Fill;
        }
        //////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Method inherited by System.Window.Form
        /// Could be avoided by the constructor but may be used for other things.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Order matters here. The license status is set before base.OnLoad raises Load,
            // LoadMainForm builds the controls before FormMainWindow_Load runs, and the
            // first-launch dialogs and command-line import happen only after that.
            nLogger.Info("Start Diver-Office");

            VerifyLicense();

            base.OnLoad(e);

            // GetCommandLineArgs includes the program path as its first element, so the loop below
            // drops entries that look like the executable and keeps the rest as files to import.
            // An entry is dropped only when its lowercased text contains one of the two program
            // names and also ".exe". For example, a path ending in the program's .exe is dropped,
            // while data.mon is kept.
            string[] allArgs = Environment.GetCommandLineArgs();

            List<string> fileArgs = new List<string>();
            if (allArgs.Length > 0)
            {
                foreach (var file in allArgs)
                {
                    if (!((file.ToLower().Contains("diveroffice") || file.ToLower().Contains("diver-office premium")) && file.ToLower().Contains(".exe")))
                    {
                        fileArgs.Add(file);
                    }
                }
            }

            LoadMainForm();

            // The flag is read before it is cleared below, so showUnitDialog stays true for the
            // rest of this first run even after the setting is saved as false. The installation
            // date is recorded only on that first launch.
            bool showUnitDialog = Settings.Default.firstTimeLaunchingFreeDO;
            if (Settings.Default.firstTimeLaunchingFreeDO)
            {
                Settings.Default.installationDate = DateTime.Now;
                Settings.Default.Save();
            }

            FormMainWindow_Load();

            if (showUnitDialog)
            {
                try
                {
                    // The flag is cleared and saved before the dialogs are shown. A failed save is
                    // only logged, so the dialogs still appear, and the stored flag stays true,
                    // which shows them again on the next launch.
                    Settings.Default.firstTimeLaunchingFreeDO = false;
                    Settings.Default.Save();
                }
                catch (Exception ex)
                {
                    nLogger.Error(ex);
                }

                // Show the Units- and Language-dialog
                ShowFormUnits(null);
                LanguageSelection();
            }

            // Files are imported only after the window has loaded and any first-launch dialogs
            // have closed.
            if (fileArgs.Count > 0)
            {
                ImportDatMonFiles(fileArgs.ToArray());
                fileArgs.Clear();
            }
        }
        /// <summary>
        /// If someone changes setting in project for automergetimeseries selection, we need to repopulate all nodes.
        /// (Performance: this is ok right now, but need to look closer if this is performed more than once for each change)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void UserControlProject_AutoMergeTimeSeriesOptionSelected(object sender, EventArgs e)
        {
            // Rebuilds the whole tree, so every node is recreated on each event, then gives
            // keyboard focus back to the tree.
            PopulateTreeView();
            treeViewBrowser.Focus();
        }
        /// <summary>
        /// Relabels only the direct children of the root node, matching each one to a location by
        /// comparing the location ID and the node Tag as strings. A location with a sequence number
        /// is shown as the number in brackets, two spaces and the name, so 3 and "Well A" give "[3]
        /// Well A"; a location without one shows its plain name.
        /// </summary>
        void UserControlDiverFieldSettings_SequenceNumberChanged(object sender, DiverFieldSequenceNumberChangedEventArgs e)
        {
            BL.Location[] allProjectLocations = LocationController.GetInstance().AllLocationsInCurrentProject;
            foreach (TreeNode treeNodeLocation in treeViewBrowser.Nodes[0].Nodes)
            {
                var loc = allProjectLocations.FirstOrDefault(i => i.ID.ToString() == treeNodeLocation.Tag.ToString());
                if (!loc.DiverFieldSequenceNumber.HasValue)
                {
                    treeNodeLocation.Text = loc.Name;
                }
                else
                {
                    treeNodeLocation.Text = $"[{loc.DiverFieldSequenceNumber}]  {loc.Name}";
                }
            }
        }

        /// <summary>
        /// The event subscriptions come first, so the migration progress handler is already
        /// attached if the database step raises MigratingDbCeToLite. LoadLanguageList sets the UI
        /// culture before InitializeComponent, so the designer's localized resources load in the
        /// chosen language. An exception anywhere in the try block is logged and shown with its
        /// stack trace, then swallowed, so startup continues with whatever was built before the
        /// failure.
        /// </summary>
        private void LoadMainForm()
        {
            ApplicationController.MigratingDbCeToLite += CallShowProgressSqlCeToSQLite;
            UserControlProject.AutoMergeTimeSeriesOptionSelected += this.UserControlProject_AutoMergeTimeSeriesOptionSelected;
            UserControlDiverFieldSettings.SequenceNumberChanged += UserControlDiverFieldSettings_SequenceNumberChanged;

            // Try to create database
            // If database already exists an exception will be thrown.
            CreateDatabaseIfNotExists();

            try
            {
                // Load all languages
                this.LoadLanguageList();

                //////////////////////////////////////////
                InitializeComponent();
                //////////////////////////////////////////

                AddUserControls();
                // Must follow InitializeComponent, because it assigns the image list to
                // treeViewBrowser.
                BuildImageListForTreeView();

                Language currentLanguage = LanguageController.GetInstance().GetCurrentLanguage();

                // The current language read here decides which language menu item starts out
                // checked.
                AddLanguageMenus(currentLanguage);
                RemoveMenuItemsForNotInstalledItems();
            }
            catch (Exception ex)
            {
                // Used in debug-mode
                nLogger.Error(ex, "LoadMainForm()");
                MessageBox.Show("FormMainWindow - Exception:\n" + ex.Message + "\n" + ex.StackTrace, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Calls UpdateApplicationVersionInDatabase and turns any failure into a message box. The
        /// first two filters catch fixed HResult values of the innermost exception, or a message
        /// equal to the not-found text; both show the not-found message and call Application.Exit.
        /// Any other exception shows its innermost message and code, and startup continues. HResult
        /// is formatted with X2, which prints all eight hex digits for a negative int, so -1
        /// becomes FFFFFFFF.
        /// </summary>
        private static void CreateDatabaseIfNotExists()
        {
            try
            {
                ApplicationController.GetInstance().UpdateApplicationVersionInDatabase();
            }
            catch (Exception e) when ((e.GetBaseException().HResult == -2147024894) || (e.GetBaseException().HResult == -2147024770) || (e.GetBaseException().HResult == -2146233052))
            {
                MessageBox.Show(AppStrings.appMsgSqlCeCommandsErrorSQLCENotFound + "\r\n(0x" + e.GetBaseException().HResult.ToString("X2") + ")", ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Application.Exit asks the forms and message loops to close and then returns, so
                // the code after this call in LoadMainForm still runs.
                Application.Exit();
            }
            catch (Exception e) when (e.Message == AppStrings.appMsgSqlCeCommandsErrorSQLCENotFound)
            {
                MessageBox.Show(AppStrings.appMsgSqlCeCommandsErrorSQLCENotFound + "\r\n(0x" + e.GetBaseException().HResult.ToString("X2") + ")", ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.GetBaseException().Message + "\r\n(0x" + e.GetBaseException().HResult.ToString("X2") + ")", ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Each image's position in this list is the index a tree node uses through ImageIndex, and
        /// the trailing comments record those indexes. New images belong at the end, because
        /// inserting one earlier shifts every later index.
        /// </summary>
        private void BuildImageListForTreeView()
        {
            ImageList imageList = new ImageList();
            imageList.Images.Add(Resources.ProjectHome16);          //  0
            imageList.Images.Add(Resources.BaroMonPoint16);         //  1
            imageList.Images.Add(Resources.RegularMonPoint16);      //  2
            imageList.Images.Add(Resources.ManualMeasurement16);    //  3
            imageList.Images.Add(Resources.CompensatedTimeSeries16);//  4
            imageList.Images.Add(Resources.PartlyCompensatedTimeSeries16);//  5
            imageList.Images.Add(Resources.UncompensatedTimeSeries16);    //  6
            imageList.Images.Add(Resources.DiverSettings16);        //  7
            imageList.Images.Add(Resources.DataCollapsed16);        //  8
            imageList.Images.Add(Resources.DataExpanded16);         //  9
            imageList.Images.Add(Resources.FieldWork16);        //  10

            treeViewBrowser.ImageList = imageList;
        }
        /// <summary>
        /// Handler for ApplicationController.MigratingDbCeToLite, subscribed in LoadMainForm. It
        /// creates a new progress form each time, and ShowDialog blocks the raising thread until
        /// that form closes.
        /// </summary>
        private void CallShowProgressSqlCeToSQLite()
        {
            FormCopySqlCeToSQLite = new FormCopySqlCeToSQLite();
            FormCopySqlCeToSQLite.ShowDialog();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // While the splash field is set, both paint overrides skip the base call, so the main
            // window draws neither background nor content. CloseSplash sets the field to null,
            // after which normal painting resumes.
            if (splash == null)
            {
                base.OnPaint(e);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (splash == null)
            {
                base.OnPaintBackground(e);
            }
        }

        //////////////////////////////////////////////////////////////////////////////

        #region Splash Form

        public FormSplashScreen Splash
        {
            // Write-only; it stores into the same static splash field that StartSplash fills and
            // CloseSplash clears.
            set { splash = value; }
        }

        public FormCopySqlCeToSQLite FormCopySqlCeToSQLite { get; set; }

        #endregion

        #region FormWelcomeToDiverOffice

        public FormWelcome WelcomeToForm { get; set; }

        #endregion
        //////////////////////////////////////////////////////////////////////////////

        public BackgroundWorker WorkerDeleteProject { get; set; }

        /// <summary>
        /// Bytes of the embedded verification certificate, filled by VerifyLicense and handed to
        /// the license parser.
        /// </summary>
        private static byte[] _certPublicKeyData;

        private void CloseSplash()
        {
            // The splash runs ShowDialog on its own thread, so this Join blocks until the
            // splash has closed itself. Disposing before the join would tear down a form that
            // thread still owns; testing the field before it would miss a splash not yet made.
            splashThread.Join();
            if (splash != null)
            {
                splash.Dispose();
                splash = null;
            }
        }

        /// <summary>
        /// Static, so the static StartSplash and the instance method CloseSplash reach the same
        /// thread. It stays null when the constructor's access checks fail, since the process then
        /// exits.
        /// </summary>
        static Thread splashThread;

        /// <summary>
        /// Entry point. STAThread puts the main thread in a single-threaded apartment, which
        /// Windows Forms needs for dialogs and the clipboard. A corrupt user.config takes the first
        /// branch, so the settings upgrade is skipped for that run. Exceptions escaping the
        /// controller are shown through ResourceManagerWrapper: the two business-layer types go to
        /// the custom error display and any other exception to the common one.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (Utility.UserConfigCorrupt())
            {
                MessageBox.Show("The file user.config was corrupt and is deleted.\r\nDiver-Office will start normally.", ResourceManagerWrapper.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            // Do we have upgraded the app?
            else if (Settings.Default.UpdateSettings)
            {
                Settings.Default.Upgrade();                // Migrate the old user application settings to the new Settings Default object.
                Settings.Default.UpdateSettings = false;   // Update our flag.
                Settings.Default.Save();
            }
            try
            {
                // Makes UI look pretty
                Application.EnableVisualStyles();
                // Visual styles and the text rendering default must be set before any window is
                // created, which is why both precede the controller.
                Application.SetCompatibleTextRenderingDefault(false);
                SingleInstanceController controller = new SingleInstanceController();
                controller.Run(args);
            }
            catch (DataBLException ex)
            {
                ResourceManagerWrapper.ShowBLCustomError(ex.Message, ex);
            }
            catch (CustomBLException ex)
            {
                ResourceManagerWrapper.ShowBLCustomError(ex.Message, ex);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
        }

        /// <summary>
        /// Runs on splashThread. ShowDialog runs a message loop on this thread and blocks it until
        /// the splash closes, which is what CloseSplash waits for with Join.
        /// </summary>
        private static void StartSplash()
        {
            splash = new FormSplashScreen();
            splash.ShowDialog();
        }
        //////////////////////////////////////////////////////////////////////////////

        private static bool CanAccessFolder(string folderName)
        {
            // Resolves the folder from its setting name through Utility.GetFolder and requires
            // both write and read rights. On failure it logs the folder name, the message and the
            // rights, shows the message box and returns false.
            string path = Utility.GetFolder(folderName);
            UserFileAccessRights rights = new UserFileAccessRights(path);
            if (rights.canWrite() && rights.canRead())
                return true;
            else
            {
                string message = string.Format(AppStrings.msgNotRequiredPermissionsReadWrite, path);
                nLogger.Error("CanAccessFolder(" + folderName + "):");
                nLogger.Error(message ?? "");
                nLogger.Error(string.Format("rights: {0}", rights));
                MessageBox.Show(message, ResourceManagerWrapper.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return false;
            }
        }
        //////////////////////////////////////////////////////////////////////////////

        private static bool CanReadWriteDatabaseFile()
        {
            // Database may not exists - we accept that and assume no problem has occurred.
            // Is file accessbile?
            UserFileAccessRights userAccessRights;
            string dbFile;

            // A missing database file counts as success, because CreateDatabaseIfNotExists runs
            // later in LoadMainForm. Only an existing file is tested for both write and read
            // rights.
            dbFile = Path.Combine(Utility.GetFolder("DatabaseFolder"), "DRARETOR.db");
            nLogger.Info("Check if database can be accessed.");
            if (File.Exists(dbFile))
            {
                userAccessRights = new UserFileAccessRights(dbFile);
                if (userAccessRights.canWrite() && userAccessRights.canRead())
                {
                    return true; // Database can be accessed
                }
                else
                {
                    // Show message that the user does not have permissions and need to run as a system administrator the first time
                    string message = string.Format(AppStrings.msgNotRequiredPermissionsReadWrite, dbFile);
                    nLogger.Error("Cannot write to database: " + dbFile + ":");
                    MessageBox.Show(message, ResourceManagerWrapper.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return false;
                }
            }
            else
                return true; // No database, no problem
        }
        //////////////////////////////////////////////////////////////////////////////

        private void LoadLanguageList()
        {
            // Loads the language list and sets the thread's UI culture from the current language's
            // Extension; an Extension of "de", for example, gives the German culture. With no
            // current language, the UI culture falls back to the thread's formatting culture.
            // CultureInfo throws for an Extension that is not a culture name, and the catch in
            // LoadMainForm then handles it.
            LanguageController languageController = LanguageController.GetInstance();
            languageController.LoadLanguageList();

            Language currentLanguage = languageController.GetCurrentLanguage();
            if (currentLanguage != null)
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(currentLanguage.Extension);
            else
                System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
        }
        //////////////////////////////////////////////////////////////////////////////

        private void AddLanguageMenus(Language currentLanguage)
        {
            // Adds a checkable menu item for each language whose resource folder exists beside the
            // executable; "en" is accepted without a folder. The current language starts checked
            // with CheckOnClick off, so clicking it cannot uncheck it. If the current language has
            // no folder, it gets no item and englishIsDefault turns false, which moves the check
            // to the English item. With no current language, no item starts checked.
            Language[] languages = LanguageController.GetInstance().GetAllLanguages;
            bool englishIsDefault = true;

            ToolStripMenuItem menuItem;
            foreach (var l in languages)
            {
                menuItem = new ToolStripMenuItem(l.Name) { CheckOnClick = true };

                // Folder for language exists?
                if ((l.Extension == "en") || (Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, l.Extension))))
                {
                    // Correct language to be checked?
                    if (currentLanguage != null)
                    {
                        if (currentLanguage.Name == l.Name)
                        {
                            menuItem.CheckState = CheckState.Checked;
                            menuItem.CheckOnClick = false;  // Do not allow unchecking
                        }
                        else
                            menuItem.CheckState = CheckState.Unchecked;
                    }
                    menuItem.CheckedChanged += MenuItem_CheckedChanged;
                    toolStripMenuItemLanguages.DropDownItems.Add(menuItem);
                }
                else
                { // Menu item checked by default "English"
                    // Reaching this branch means the language has no folder; if it is the current
                    // language, the English item is checked below instead.
                    if (currentLanguage != null && currentLanguage.Name == l.Name)
                        englishIsDefault = false;
                }
            }
            // Should English be the selected language
            if (englishIsDefault == false)
            {
                // Matches on the displayed text "English", not on Extension, and stops at the
                // first match; if no item has that text, nothing changes.
                foreach (ToolStripMenuItem item in toolStripMenuItemLanguages.DropDownItems)
                {
                    if (item.Text == "English")
                    {
                        // The handler is detached while the check state is set, so this
                        // programmatic check does not run MenuItem_CheckedChanged; it is
                        // reattached afterwards for later user clicks.
                        item.CheckedChanged -= MenuItem_CheckedChanged;
                        item.CheckOnClick = false;  // Do not allow unchecking

                        item.CheckState = CheckState.Checked;
                        item.CheckedChanged += MenuItem_CheckedChanged;

                        // Update current language in database
                        LanguageController.GetInstance().UpdateCurrentLanguage(1);
                        break;
                    }
                }
            }
        }
    }
}
