/*
 * A WinForms dialog that hands the checked projects to ImportExportProjectController, either to
 * back them up into an .sdf database file or to restore them from one. Load sets the title, the
 * file path and the project grid for the mode, and Browse changes that path and saves it to
 * settings. Ticking checkboxes enables OK. OK copies the checked rows into the controller's
 * ListOfProjects, sets SqlCeDatabaseFilename and runs the operation. It then shows the
 * controller's report log, reloads the project that was current and closes. Backup lists projects
 * from ProjectController, and restore lists them from the chosen .sdf file. Settings keep the last
 * backup and restore paths between sessions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DiverOffice.BL;
using System.IO;
using System.Data.SqlTypes;

namespace DiverOffice.Gui
{
    /// <summary>
    /// One dialog serves both directions. The mode is fixed at construction, and every handler
    /// switches on it.
    /// </summary>
    public class FormBackupRestoreProjects : Form
    {
        /// <summary>
        /// Chosen once by the caller. It decides the title, which path setting is used, where the
        /// project list comes from, the flag passed to ProjectListItem and the help page.
        /// </summary>
        public enum OperationType
        {
            Backup = 0,
            Restore = 1
        }

        /// <summary>
        /// Only the mode and the project controller are stored here. The file name, the grid
        /// contents and the import/export controller are all set up in Load.
        /// </summary>
        public FormBackupRestoreProjects(OperationType operationType)
        {
            InitializeComponent();
            m_projectController = ProjectController.Instance;
            m_operationType = operationType;
        }

        private void FormBackupRestoreProjects_Load(object sender, EventArgs e)
        {
            // The controller is fetched here, not in the constructor. FormClosed therefore checks
            // it for null in case Load never ran.
            m_importExportProjectController = ImportExportProjectController.GetInstance();

            switch (this.m_operationType)
            {
                case OperationType.Backup:

                    this.Text = AppStrings.appFormTitleBackupProjects;

                    // The default setting is a bare file name, so it is placed in the export
                    // folder. Any other value was stored as a full path by the save dialog. The
                    // folder name must end with a separator because it is joined by plain
                    // concatenation, as in export folder + "mybackup.sdf".
                    if (Gui.Properties.Settings.Default.backupDatabaseFilename.Equals("mybackup.sdf"))
                    {
                        m_databaseFilename = m_projectController.GetExportFolderName() + Gui.Properties.Settings.Default.backupDatabaseFilename;
                    }
                    else
                    {
                        // A full path from an earlier save dialog is used as is, with no folder
                        // prepended.
                        m_databaseFilename = Gui.Properties.Settings.Default.backupDatabaseFilename;
                    }
                    // Project List
                    m_DataTableProjectList = m_projectController.GetProjectList().Copy();

                    // New cells in this column hold DBNull. Equals(true) is false for them, so
                    // untouched rows count as unselected.
                    m_DataTableProjectList.Columns.Add("selected", typeof(bool));
                    // Copy() gives a separate table, so adding the selected column and ticking
                    // boxes never changes the table that GetProjectList returned.
                    dataGridViewProjectList.DataSource = m_DataTableProjectList;
                    dataGridViewProjectList.Columns["selected"].DisplayIndex = 0;

                    break;
                case OperationType.Restore:

                    this.Text = AppStrings.appFormTitleRestoreProjects;
                    // In restore mode the path always comes from the last restore setting, even if
                    // that file has since moved.
                    m_databaseFilename = Gui.Properties.Settings.Default.restoreDatabaseFilename;

                    // Open the last opened database
                    ConnectAndOpenDatabaseToRestore();

                    break;
            }
            dataGridViewProjectList.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.LightBlue;

            // In restore mode ConnectAndOpenDatabaseToRestore has already written this same
            // settings value to the text box.
            textBoxDatabaseFilename.Text = m_databaseFilename;
            // Stays disabled until a checkbox is ticked (see CurrentCellDirtyStateChanged).
            buttonOK.Enabled = false;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            switch (this.m_operationType)
            {
                case OperationType.Backup:
                    {
                        // The save dialog starts at the current target, which is either the
                        // export-folder default or the last saved path.
                        saveFileDialogBackupFile.FileName = m_databaseFilename;
                        saveFileDialogBackupFile.Filter = "Diver-Office database (*.sdf)|*.sdf";

                        if (saveFileDialogBackupFile.ShowDialog() == DialogResult.OK)
                        {
                            textBoxDatabaseFilename.Text = saveFileDialogBackupFile.FileName;
                            m_databaseFilename = saveFileDialogBackupFile.FileName;
                            // Persisted at once so the next backup dialog starts from this path.
                            Gui.Properties.Settings.Default.backupDatabaseFilename = textBoxDatabaseFilename.Text;
                            Gui.Properties.Settings.Default.Save();
                        }
                    }
                    break;
                case OperationType.Restore:
                    {
                        // Starts from the last restore path. The selection is saved to settings
                        // before the file is tried, so a file that fails to open is still offered
                        // next time.
                        openFileDialogBackupFile.Multiselect = false;
                        openFileDialogBackupFile.FileName = Gui.Properties.Settings.Default.restoreDatabaseFilename;
                        openFileDialogBackupFile.Filter = "Diver-Office database (*.sdf)|*.sdf";

                        if (openFileDialogBackupFile.ShowDialog() == DialogResult.OK)
                        {
                            // Multiselect is off, so this should be one name. The guard keeps the
                            // old setting otherwise.
                            if (openFileDialogBackupFile.FileNames.Length == 1)
                            {
                                Gui.Properties.Settings.Default.restoreDatabaseFilename = openFileDialogBackupFile.FileNames[0].ToString();
                                Gui.Properties.Settings.Default.Save();
                            }
                            // Reads the path from settings, not from the dialog, so it must run
                            // after the setting is saved above.
                            if (ConnectAndOpenDatabaseToRestore())
                            {
                                // If opening fails, m_databaseFilename keeps the previous path,
                                // and that is the path OK will pass to the controller.
                                m_databaseFilename = Gui.Properties.Settings.Default.restoreDatabaseFilename;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Make the Database connection and load the project list in the datagridview
        /// </summary>
        private bool ConnectAndOpenDatabaseToRestore()
        {
            // Returns true only when the file exists and its project list was loaded. In every
            // other case the previous grid contents stay.
            bool retval = false;
            try
            {
                string TempSDF = string.Empty;
                TempSDF = Gui.Properties.Settings.Default.restoreDatabaseFilename;
                // The text box is updated before the existence check, so it shows the path even
                // when the file is missing.
                textBoxDatabaseFilename.Text = TempSDF;
                if (File.Exists(TempSDF))
                {
                    // Close any possible open connection to the sdf since we will connect to a different
                    if (m_importExportProjectController.CloseConnectionToSqlCeDatabase() == true)
                    {
                        // The connection uses whatever path DirectoryInspector returns, which need
                        // not equal the settings value.
                        TempSDF = m_importExportProjectController.DirectoryInspector(TempSDF);
                        if (m_importExportProjectController.ConnectToSqlCeDatabase(TempSDF))
                        {
                            // On success, a fresh copy with its own unchecked selected column
                            // replaces the previous table, so earlier ticks are dropped.
                            m_DataTableProjectList = m_importExportProjectController.GetListofProjects().Copy();
                            m_DataTableProjectList.Columns.Add("selected", typeof(bool));
                            dataGridViewProjectList.DataSource = m_DataTableProjectList;
                            dataGridViewProjectList.Columns["selected"].DisplayIndex = 0;

                            // The connection is closed once the list is copied. The copied table
                            // stays bound to the grid.
                            m_importExportProjectController.CloseConnectionToSqlCeDatabase();

                            retval = true;
                        }
                    }
                }
            }
            catch (DataSqlCeDdException dd)
            {
                // MissDLL is checked first, so if both flags are set, the missing-DLL message is
                // the one shown.
                if (dd.MissDLL == true)
                {
                    ResourceManagerWrapper.ShowCustomError(AppStrings.appMsgSqlCeCommandsErrorLostDLL, "", dd);
                }
                else if (dd.MissSQLCE == true)
                {
                    ResourceManagerWrapper.ShowCustomError(AppStrings.appMsgSqlCeCommandsErrorSQLCENotFound, "", dd);
                }
                else
                {
                    ResourceManagerWrapper.ShowCustomError(AppStrings.appMsgSqlCeCommandsErrorConnection, "", dd);
                }
            }
            catch (Exception ex)
            {
                // Any other failure is reported and retval stays false.
                ResourceManagerWrapper.ShowBLCustomError(ex.Message, ex);
            }
            return retval;
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            // The finally block puts the default cursor back even when opening help throws.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                switch (m_operationType)
                {
                    case OperationType.Backup:

                        HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.42.html");
                        break;
                    case OperationType.Restore:

                        HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.43.html");
                        break;
                }
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowBLCustomError(AppStrings.appMsgHelpFileNotFound, ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Captured before the operation so the same project can be reloaded afterwards.
            int current_projectID = 0;

            current_projectID = m_projectController.GetCurrentProjectID();

            switch (this.m_operationType)
            {
                case OperationType.Backup:

                    // Errors from the backup call itself are caught in BackupProjects, so control
                    // normally reaches the log dialog.
                    BackupSelectedProjects();

                    // Shown even when the user declined the overwrite, because
                    // BackupSelectedProjects then returns normally.
                    FormShowLog formReportLog = new FormShowLog("Project Backup Log", m_importExportProjectController.GetReportLog);
                    
                    formReportLog.ShowDialog();
                    break;

                case OperationType.Restore:

                    // RestoreSelectedProjects catches every exception, so the restore log is shown
                    // even after a failure.
                    RestoreSelectedProjects();

                    FormShowLog formReportLogRestore = new FormShowLog("Project Restore Log", m_importExportProjectController.GetReportLog);

                    formReportLogRestore.ShowDialog();
                    break;
            }
            // The dialog always closes after one operation, whatever its outcome.
            m_projectController.LoadProject(current_projectID);

            // buttonOK has no DialogResult set, so the form is closed explicitly.
            this.Close();
        }

        /// <summary>
        /// Make the backup of the selected projects
        /// </summary>
        private void BackupSelectedProjects()
        {
            // The buttons stay disabled because the dialog closes afterwards. DoEvents paints the
            // status text before the long call blocks the UI thread.
            buttonCancel.Enabled = false;
            // Both buttons are disabled before DoEvents, so a second click during the blocking
            // call cannot start another run.
            buttonOK.Enabled = false;
            statusStrip1.Visible = true;
            toolStripStatusLabel1.Text = "Backing up project data...";
            Application.DoEvents();

            bool boolDoBackup = true;
            // Existence of the backup file, request for overwriting
            if (File.Exists(m_databaseFilename))
            {
                // The path is the one the controller will write to, as stored in
                // m_databaseFilename.
                string strMsg = String.Format("The file {0} already exists and will be replaced. \r\nDo you want to continue?", m_databaseFilename);
                // No is the default button, so pressing Enter does not replace an existing file.
                if (MessageBox.Show(strMsg, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    boolDoBackup = false;
                }
            }

            if (boolDoBackup)
            {
                // Empty the list of projects to backup
                m_importExportProjectController.ListOfProjects.Clear();
                foreach (DataRow drProjectList in m_DataTableProjectList.Rows)
                {
                    // The cell holds a boxed bool or DBNull, and only a boxed true matches here.
                    if (drProjectList["selected"].Equals(true))
                    {
                        // The third argument is true here and false on the restore path.
                        ImportExportProjectController.ProjectListItem project = new ImportExportProjectController.ProjectListItem((string)drProjectList["project_name"], (int)drProjectList["project_id"], true);
                        m_importExportProjectController.ListOfProjects.Add(project);
                    }
                }
                // Set after the list is filled. The controller reads both when BackupProjects
                // runs.
                m_importExportProjectController.SqlCeDatabaseFilename = m_databaseFilename;

                // It only runs when the user agreed to replace the file or the file did not exist
                // yet.
                BackupProjects();
            }
        }

        /// <summary>
        /// Restore the selected projects
        /// </summary>
        private void RestoreSelectedProjects()
        {
            // Everything from the UI setup to the restore call sits in one try, so a bad row cast
            // is reported instead of leaving the dialog.
            try
            {
                buttonCancel.Enabled = false;
                buttonOK.Enabled = false;
                statusStrip1.Visible = true;
                toolStripStatusLabel1.Text = "Restoring project data...";
                Application.DoEvents();

                // Empty the list of projects to restore
                m_importExportProjectController.ListOfProjects.Clear();
                foreach (DataRow drProjectList in m_DataTableProjectList.Rows)
                {
                    if (drProjectList["selected"].Equals(true))
                    {
                        // False marks the restore direction. The project IDs come from the opened
                        // backup file, not from the live project list.
                        ImportExportProjectController.ProjectListItem project = new ImportExportProjectController.ProjectListItem((string)drProjectList["project_name"], (int)drProjectList["project_id"], false);
                        m_importExportProjectController.ListOfProjects.Add(project);
                    }
                }
                m_importExportProjectController.SqlCeDatabaseFilename = m_databaseFilename;

                RestoreProjects();
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
        }

        /// <summary>
        /// Restore the projects, with a wait cursor
        /// </summary>
        private void RestoreProjects()
        {
            try
            {
                // Cursor.Current shows the wait cursor while the synchronous call blocks the UI
                // thread.
                Cursor.Current = Cursors.WaitCursor;
                // Restore is given the current project ID, captured before the reload in
                // buttonOK_Click.
                m_importExportProjectController.RestoreProjects(m_projectController.GetCurrentProjectID());
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                // The second argument is the inner exception's message when there is one,
                // otherwise an empty string.
                ResourceManagerWrapper.ShowCustomError(ex.Message, ex.InnerException != null ? ex.InnerException.Message : "", ex);
            }
        }

        /// <summary>
        /// Backup the project, with a wait cursor
        /// </summary>
        private void BackupProjects()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The controller reads ListOfProjects and SqlCeDatabaseFilename, which
                // BackupSelectedProjects set just before this call.
                m_importExportProjectController.BackupProjects();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCustomError(ex.Message, ex.InnerException != null ? ex.InnerException.Message : "", ex);
            }
        }

        /// <summary>
        /// A checkbox edit does not reach the DataTable until it is committed. Without CommitEdit
        /// the count would lag one click behind.
        /// </summary>
        private void dataGridViewProjectList_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Recounted from the whole table on each change, rather than adjusted by one, so the
            // state stays right whatever the order of clicks.
            int TotalProjectsSelected = 0;
            // Make the checkbox active
            if (dataGridViewProjectList.IsCurrentCellDirty)
            {
                dataGridViewProjectList.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }

            // Enable or disable the button
            foreach (DataRow rowItem in m_DataTableProjectList.Rows)
            {
                if (rowItem["selected"].Equals(true))
                {
                    TotalProjectsSelected++;
                }
            }

            // At least one checked row is needed to enable OK. Zero rows, or all unchecked, leaves
            // it disabled.
            if (TotalProjectsSelected >= 1)
            {
                // For example, ticking two rows gives a count of 2 and enables OK. Unticking both
                // gives 0 and disables it again.
                buttonOK.Enabled = true;
            }
            else
            {
                buttonOK.Enabled = false;
            }

            // Repaints the grid so the committed checkbox value shows at once.
            dataGridViewProjectList.Refresh();
        }

        /// <summary>
        /// Releases any open connection to the .sdf file when the dialog closes, including after
        /// Cancel.
        /// </summary>
        private void FormBackupRestoreProjects_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Null when Load never ran. After a restore listing the connection is usually closed
            // already, and closing again is a harmless extra step here.
            if (m_importExportProjectController != null)
            {
                m_importExportProjectController.CloseConnectionToSqlCeDatabase();
            }
        }

        /// <summary>
        /// Disposes the designer's component container before the base form releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. Both CancelButton and buttonCancel's Cancel DialogResult mean Esc
        /// closes the dialog. The path box is read-only, so the path changes only through Browse.
        /// The status strip stays hidden until an operation starts, and the project_id column is
        /// bound but hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBackupRestoreProjects));
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.textBoxDatabaseFilename = new System.Windows.Forms.TextBox();
            this.labelBackup = new System.Windows.Forms.Label();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelBackupFile = new System.Windows.Forms.Panel();
            this.dataGridViewProjectList = new System.Windows.Forms.DataGridView();
            this.ProjectName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProjectID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.openFileDialogBackupFile = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialogBackupFile = new System.Windows.Forms.SaveFileDialog();
            this.panelButtons.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panelBackupFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProjectList)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowse.Image = ((System.Drawing.Image)(resources.GetObject("buttonBrowse.Image")));
            this.buttonBrowse.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonBrowse.Location = new System.Drawing.Point(458, 18);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(25, 23);
            this.buttonBrowse.TabIndex = 9;
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // textBoxDatabaseFilename
            // 
            this.textBoxDatabaseFilename.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDatabaseFilename.Location = new System.Drawing.Point(7, 21);
            this.textBoxDatabaseFilename.Name = "textBoxDatabaseFilename";
            this.textBoxDatabaseFilename.ReadOnly = true;
            this.textBoxDatabaseFilename.Size = new System.Drawing.Size(445, 20);
            this.textBoxDatabaseFilename.TabIndex = 8;
            // 
            // labelBackup
            // 
            this.labelBackup.AutoSize = true;
            this.labelBackup.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelBackup.Location = new System.Drawing.Point(4, 5);
            this.labelBackup.Name = "labelBackup";
            this.labelBackup.Size = new System.Drawing.Size(52, 13);
            this.labelBackup.TabIndex = 7;
            this.labelBackup.Text = "Filename:";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonHelp);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 347);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(496, 38);
            this.panelButtons.TabIndex = 6;
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonHelp.Location = new System.Drawing.Point(409, 6);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 25);
            this.buttonHelp.TabIndex = 2;
            this.buttonHelp.Text = "&Help";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point(329, 6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonOK.Location = new System.Drawing.Point(248, 6);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 363);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(496, 22);
            this.statusStrip1.TabIndex = 10;
            this.statusStrip1.Text = "statusStrip1";
            this.statusStrip1.Visible = false;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(109, 17);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            // 
            // panelBackupFile
            // 
            this.panelBackupFile.Controls.Add(this.buttonBrowse);
            this.panelBackupFile.Controls.Add(this.textBoxDatabaseFilename);
            this.panelBackupFile.Controls.Add(this.labelBackup);
            this.panelBackupFile.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBackupFile.Location = new System.Drawing.Point(0, 0);
            this.panelBackupFile.Name = "panelBackupFile";
            this.panelBackupFile.Size = new System.Drawing.Size(496, 52);
            this.panelBackupFile.TabIndex = 11;
            // 
            // dataGridViewProjectList
            // 
            this.dataGridViewProjectList.AllowUserToAddRows = false;
            this.dataGridViewProjectList.AllowUserToDeleteRows = false;
            this.dataGridViewProjectList.AllowUserToResizeColumns = false;
            this.dataGridViewProjectList.AllowUserToResizeRows = false;
            this.dataGridViewProjectList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewProjectList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ProjectName,
            this.ProjectID});
            this.dataGridViewProjectList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewProjectList.Location = new System.Drawing.Point(0, 52);
            this.dataGridViewProjectList.MultiSelect = false;
            this.dataGridViewProjectList.Name = "dataGridViewProjectList";
            this.dataGridViewProjectList.RowHeadersVisible = false;
            this.dataGridViewProjectList.RowHeadersWidth = 25;
            this.dataGridViewProjectList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewProjectList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewProjectList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewProjectList.Size = new System.Drawing.Size(496, 295);
            this.dataGridViewProjectList.TabIndex = 12;
            this.dataGridViewProjectList.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridViewProjectList_CurrentCellDirtyStateChanged);
            // 
            // ProjectName
            // 
            this.ProjectName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ProjectName.DataPropertyName = "project_name";
            this.ProjectName.HeaderText = "Project Name";
            this.ProjectName.Name = "ProjectName";
            // 
            // ProjectID
            // 
            this.ProjectID.DataPropertyName = "project_id";
            this.ProjectID.HeaderText = "Project ID";
            this.ProjectID.Name = "ProjectID";
            this.ProjectID.Visible = false;
            // 
            // openFileDialogBackupFile
            // 
            this.openFileDialogBackupFile.FileName = "openFileDialog1";
            // 
            // FormBackupRestoreProjects
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(496, 385);
            this.Controls.Add(this.dataGridViewProjectList);
            this.Controls.Add(this.panelBackupFile);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.statusStrip1);
            this.Name = "FormBackupRestoreProjects";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormBackupRestoreProjects";
            this.Load += new System.EventHandler(this.FormBackupRestoreProjects_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormBackupRestoreProjects_FormClosed);
            this.panelButtons.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panelBackupFile.ResumeLayout(false);
            this.panelBackupFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProjectList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Private data members

        /// <summary>
        /// The singleton project controller, used to list projects for backup and to save and
        /// reload the current project around OK.
        /// </summary>
        private ProjectController m_projectController;
        /// <summary>
        /// The backup target or the restore source, passed to the controller as
        /// SqlCeDatabaseFilename when OK is clicked.
        /// </summary>
        private string m_databaseFilename;
        private string m_temp31DBName = string.Empty;
        private OperationType m_operationType;
        /// <summary>
        /// The grid's bound copy, with the added selected column. It stays null in restore mode
        /// until a database opens.
        /// </summary>
        private DataTable m_DataTableProjectList;
        /// <summary>
        /// Fetched in Load, so it is null before the form is first shown.
        /// </summary>
        private ImportExportProjectController m_importExportProjectController;

        /// <summary>
        /// Designer container, disposed in Dispose when it was created.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.TextBox textBoxDatabaseFilename;
        private System.Windows.Forms.Label labelBackup;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Panel panelBackupFile;
        private System.Windows.Forms.DataGridView dataGridViewProjectList;
        private System.Windows.Forms.OpenFileDialog openFileDialogBackupFile;
        private System.Windows.Forms.SaveFileDialog saveFileDialogBackupFile;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProjectName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProjectID;

        #endregion
    }
}
