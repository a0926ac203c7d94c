/*
 * A dialog for choosing a connected field device and receiving its data into the database through
 * a controller obtained once from SychronizeDataController.GetInstance. Load builds the delegates,
 * refreshes drive info, fills the device combo box and subscribes to the controller's
 * device-change, progress and DoEvents events; FormClosing removes those subscriptions and resets
 * the controller's flags. A Receive click marks the chosen device, copies its files, imports them,
 * shows the controller's report and then always closes the dialog. Every combo box and progress
 * update is marshalled with Invoke on buttonFindDevice. Cancel closes the form when idle and only
 * sets UserCancel while InProcess is true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using NLog;
using DiverOffice.BL;

namespace DiverOffice.Gui
{
    /// <summary>
    /// The form keeps no device data of its own beyond the combo box labels; everything else is
    /// read from the controller when needed.
    /// </summary>
    public class FormFieldDevice : Form
    {
        /// <summary>
        /// Used only by the three catch blocks of ButtonReceive_Click.
        /// </summary>
        private static readonly NLog.Logger nLogger = LogManager.GetCurrentClassLogger();
        //
        FormFieldDevice.DelegateComboBoxClear m_comboBoxClear;
        /// <summary>
        /// Each delegate field wraps the private method of the same purpose on this form so that
        /// Invoke can run it on the UI thread; each is assigned once in Load.
        /// </summary>
        FormFieldDevice.DelegateComboBoxRefresh m_comboBoxRefresh;
        FormFieldDevice.DelegateComboBoxItemsAdd m_comboBoxItemsAdd;
        FormFieldDevice.DelegateRefreshProgressBar m_refreshProgressBar;
        //
        SychronizeDataController m_sychronizeDataController;
        //
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelFieldDevice;
        private System.Windows.Forms.GroupBox groupBoxDeviceSettings;
        private System.Windows.Forms.GroupBox groupBoxChoice;
        private System.Windows.Forms.Button buttonReceive;
        private System.Windows.Forms.Label labelDevice;
        private System.Windows.Forms.ComboBox comboBoxDevice;
        private System.Windows.Forms.Button buttonFindDevice;
        private System.Windows.Forms.Label labelSuggestion;
        private System.Windows.Forms.CheckBox checkBoxFieldWorkPlan;
        private System.Windows.Forms.CheckBox checkBoxTimeSeries;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.CheckBox checkBoxDeleteDataFile;
        private System.Windows.Forms.StatusStrip statusStripFieldDevice;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelFieldDevice;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBarFieldDevice;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// Shown only when the controller reports NoActiveSync; its tooltip carries the install
        /// hint chosen in the constructor.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelNoRapiDll;

        /// <summary>
        /// The controller is fetched before any control state is set, because visibility of the
        /// status strip depends on it; the progress bar stays hidden until
        /// EnableGuiControls(false).
        /// </summary>
        public FormFieldDevice()
        {
            InitializeComponent();
            // NoActiveSync, Devices and the InProcess, UserCancel, DeleteDeviceFiles and
            // HasDataImported flags used below all come from this one instance.
            m_sychronizeDataController = SychronizeDataController.GetInstance();
            // With NoActiveSync the status strip stays visible to show the missing-ActiveSync
            // hint.
            bool showStatus = m_sychronizeDataController.NoActiveSync;
            //
            this.toolStripProgressBarFieldDevice.Visible = false;
            // When ActiveSync is present the whole strip is hidden until a receive run starts.
            this.statusStripFieldDevice.Visible = showStatus;
            this.toolStripStatusLabelNoRapiDll.Visible = showStatus;
            //
            if (showStatus)
            {
                // no ActiveSync installed
                if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major == 6) 
                {
                    // vista or windows 7
                    this.toolStripStatusLabelNoRapiDll.ToolTipText = AppStrings.appMsgMissingActiveSyncVistaMessage;
                }
                else
                {
                    // Every other platform or major version gets the general missing-ActiveSync
                    // message.
                    this.toolStripStatusLabelNoRapiDll.ToolTipText = AppStrings.appMsgMissingActiveSync;
                }
            }
        }
        //
        void FormFieldDevice_FieldDeviceChanged(object sender, EventArgs e)
        {
            // The list is rebuilt from scratch, so any previous selection is lost and the first
            // device, if any, becomes selected.
            PopulateDeviceList();
        }
        //
        #region Form events
        void FormFieldDevice_Load(object sender, EventArgs e)
        {
            // The delegates must exist before PopulateDeviceList and the controller subscriptions
            // below, since both call through them.
            m_comboBoxClear = new FormFieldDevice.DelegateComboBoxClear(this.ComboBoxClear);
            m_comboBoxRefresh = new FormFieldDevice.DelegateComboBoxRefresh(this.ComboBoxRefresh);
            m_comboBoxItemsAdd = new FormFieldDevice.DelegateComboBoxItemsAdd(this.ComboBoxItemsAdd);
            m_refreshProgressBar = new FormFieldDevice.DelegateRefreshProgressBar(this.RefreshProgressBar);
            // /////////////////////////////////////
            m_sychronizeDataController.RefreshDriveInfo();
            // Drive info is refreshed first so the list shows the devices connected now.
            PopulateDeviceList();
            // //////////////////////////////////////
            // persistent
            this.checkBoxDeleteDataFile.Checked = Properties.Settings.Default.checkBoxDeleteDataFile;
            // /////////////////////////////////////
            m_sychronizeDataController.FieldDeviceChanged += new EventHandler(FormFieldDevice_FieldDeviceChanged);
            // Each subscription here has a matching removal in FormClosing; adding one without a
            // removal would leave the controller calling into a closed form.
            m_sychronizeDataController.FieldDeviceProgressBar += FormFieldDevice_FieldDeviceProgressBar;
            m_sychronizeDataController.ApplicationDoEvent += FormFieldDevice_ApplicationDoEvent;
            // Needed for the empty-list case; when the list has items, selecting index 0 has
            // already enabled Receive through SelectedIndexChanged.
            ButtonControl();
        }
        //
        void FormFieldDevice_ApplicationDoEvent(object sender, EventArgs e)
        {
            // The receive work runs in the click handler on the UI thread. Pumping messages here
            // lets a Cancel click reach ButtonCancel_Click and set UserCancel during the run.
            Application.DoEvents();
        }
        //
        void FormFieldDevice_FieldDeviceProgressBar(EventArgsProgressBar eventArgsProgressBar)
        {
            // Invoke runs the update on the thread that owns the controls, whatever thread raises
            // the event. It needs m_refreshProgressBar, so it must not be reached before Load.
            this.buttonFindDevice.Invoke(m_refreshProgressBar, new object[] { eventArgsProgressBar.Message, eventArgsProgressBar.Percentage });
        }
        //
        private void RefreshProgressBar(string message, int percentage)
        {
            this.toolStripStatusLabelFieldDevice.Text = message;
            // The raw percentage can lie outside the bar's range; this also lets the next line
            // step back by one without going below 0.
            percentage = Utility.Clamp(percentage, 1, 100);
            // This first write sets the clamped value, so the following write always differs from
            // it by exactly one.
            this.toolStripProgressBarFieldDevice.Value = percentage;
            // Clamping to 1..100 above keeps this value in 0..99, so the bar never gets a negative
            // value; e.g. 0 shows as 0 and 100 shows as 99.
            this.toolStripProgressBarFieldDevice.Value = percentage - 1; // this line need to refresh correctly
        }
        #endregion method events
        //
        // look for diver devices
        private void PopulateDeviceList()
        {
            // Every combo box change goes through Invoke, because this method also runs from the
            // FieldDeviceChanged handler. The delegates are null until Load has run.
            this.buttonFindDevice.Invoke(m_comboBoxClear);
            // Devices is read once and its Length is taken when the loop starts.
            FieldDeviceCollection devices = m_sychronizeDataController.Devices;
            // i holds the device count and count is the index.
            for (int i = devices.Length, count = 0; count < i; ++count)
            {
                // One item is added per device in the controller's order, so a combo box index
                // equals the device index later passed to SetSelectedStatus.
                this.buttonFindDevice.Invoke(m_comboBoxItemsAdd, new object[] { devices[count].LabelName });
            }
            // Runs after all items are added, so index 0 is selected only when at least one device
            // was found.
            this.buttonFindDevice.Invoke(m_comboBoxRefresh);
        }
        //
        private void ComboBoxClear()
        {
            // Clearing the selection first keeps SelectedIndex from pointing past the items being
            // removed.
            this.comboBoxDevice.SelectedIndex = -1;
            this.comboBoxDevice.Items.Clear();
        }
        //
        private void ComboBoxRefresh()
        {
            this.comboBoxDevice.Refresh();
            // An empty list keeps the -1 set by ComboBoxClear, so ButtonControl leaves Receive
            // disabled.
            if (comboBoxDevice.Items.Count > 0) 
            {
                // This raises SelectedIndexChanged, which enables Receive through ButtonControl.
                this.comboBoxDevice.SelectedIndex = 0; // default selected item
            }
        }
        //
        private void ComboBoxItemsAdd(string item)
        {
            this.comboBoxDevice.Items.Add(item);
        }
        //
        private void FormFieldDevice_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The controller is a shared instance that outlives this dialog. Without
            // unsubscribing, it would keep calling Invoke on controls of a closed form.
            m_sychronizeDataController.FieldDeviceChanged -= new EventHandler(this.FormFieldDevice_FieldDeviceChanged);
            m_sychronizeDataController.FieldDeviceProgressBar -= this.FormFieldDevice_FieldDeviceProgressBar;
            m_sychronizeDataController.ApplicationDoEvent -= this.FormFieldDevice_ApplicationDoEvent;
            //
            m_sychronizeDataController.UserCancel = false;
            // Resetting DeleteDeviceFiles here works with Load, where restoring the checkbox from
            // Settings raises CheckedChanged whenever the stored value differs from the current
            // one.
            m_sychronizeDataController.DeleteDeviceFiles = false;
        }
        //
        private void EnableGuiControls(bool enabled)
        {
            // buttonCancel is left out on purpose, so it stays usable while processing.
            this.buttonReceive.Enabled = enabled;
            //
            this.buttonFindDevice.Enabled = enabled;
            //
            this.buttonHelp.Enabled = enabled;
            //
            this.comboBoxDevice.Enabled = enabled;
            //
            this.toolStripProgressBarFieldDevice.Visible = !enabled;
            //
            this.toolStripStatusLabelNoRapiDll.Visible = enabled;
            //
            this.checkBoxDeleteDataFile.Enabled = enabled;
            // ///////////////////////////////////
            this.checkBoxTimeSeries.Enabled = enabled;
            //
            this.checkBoxFieldWorkPlan.Enabled = enabled;
            // don't show status bar and its label when active sync is missing and processing
            this.statusStripFieldDevice.Visible = (m_sychronizeDataController.NoActiveSync || !enabled) ? true : false;
        }
        //
        private void ButtonReceive_Click(object sender, EventArgs e)
        {
            // Set by any of the catch blocks; the finally block uses it to decide whether to
            // reload the device list.
            bool errorOccurred = false;
            // Disabling first shows the progress bar and the status strip before any work starts.
            EnableGuiControls(false);
            // The checkbox state is stored before the run so the next dialog opens with the same
            // choice.
            Properties.Settings.Default.checkBoxDeleteDataFile = this.checkBoxDeleteDataFile.Checked;
            // While this is true, Cancel only requests a stop and does not close the form.
            m_sychronizeDataController.InProcess = true;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Read once; -1 means nothing is selected and leads to the message branch below.
                int selectedIndex = comboBoxDevice.SelectedIndex;
                // /////////////////////////////////////////////
                if (selectedIndex >= 0 && checkBoxTimeSeries.Checked) 
                {
                    // Order matters: the device is marked selected before copying, and import
                    // reads what CopyFiles produced.
                    m_sychronizeDataController.Devices.SetSelectedStatus(selectedIndex, true);
                    m_sychronizeDataController.CopyFiles();
                    m_sychronizeDataController.ImportDATFilesToDatabase();
                    //
                    StringBuilder logBuilder = new StringBuilder(m_sychronizeDataController.GiveReport());
                    //
                    FormShowLog formShowLog = new FormShowLog(AppStrings.appFormFieldDeviceLogTitle, logBuilder);
                    // As owner, this dialog keeps the log window above it.
                    formShowLog.Owner = this;
                    // Reset the cursor before the modal log window, since the finally block only
                    // runs after it closes.
                    this.Cursor = Cursors.Default;
                    formShowLog.ShowDialog();
                    // A form shown with ShowDialog is not disposed when it closes, so it is
                    // disposed here.
                    formShowLog.Dispose();
                }
                else 
                {
                    // Shown both when no device is selected and when the time series box is
                    // unchecked; the finally block still closes the dialog afterwards.
                    System.Windows.Forms.MessageBox.Show(AppStrings.appMsgSelectFieldDevice);
                }
            }
            catch (FileContentErrorException ex)
            {
                // The catches run from the specific FileContentErrorException and
                // FieldDeviceException to Exception, so the first matching type decides which
                // error dialog and log text are used.
                errorOccurred = true;
                nLogger.Error(ex, "fileContentErr");
                ResourceManagerWrapper.ShowDataFileError(ex.Message, ex);
            }
            catch (FieldDeviceException ex)
            {
                errorOccurred = true;
                nLogger.Error(ex, "fieldDeviceErr");
                ResourceManagerWrapper.ShowFieldDeviceError(ex.Message, ex);
            }
            catch (Exception ex)
            {
                errorOccurred = true;
                nLogger.Error(ex, "Exception");
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                // Cleared before the cleanup below, so from this point a Cancel click closes the
                // form instead of setting UserCancel.
                m_sychronizeDataController.InProcess = false;
                if (errorOccurred)
                {
                    // After a failure the device list may be stale, so it is read again and the
                    // bar is reset; 0 is clamped and shows as 0.
                    PopulateDeviceList();
                    this.RefreshProgressBar(string.Empty, 0);
                }
                // Re-enabling also hides the progress bar and, unless NoActiveSync is set, the
                // status strip.
                EnableGuiControls(true);
                this.Cursor = Cursors.Default;
                // The dialog closes after every Receive click, whether it imported, showed the
                // selection message or failed.
                this.Close();
            }
        }
        //
        private void CheckBoxDeleteDataFile_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the controller flag in step with the box on every change, including the one
            // made from Settings in Load.
            m_sychronizeDataController.DeleteDeviceFiles = this.checkBoxDeleteDataFile.Checked;
        }
        //
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            // buttonCancel is also the form's CancelButton, so pressing Esc reaches this handler
            // too.
            if (!m_sychronizeDataController.InProcess)
            {
                this.Close();
            }
            else m_sychronizeDataController.UserCancel = true;
        }
        //
        private void FormFieldDevice_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs after FormClosing, whose unsubscribes and flag resets do not touch
            // HasDataImported.
            if (m_sychronizeDataController.HasDataImported)
            {
                // The caller sees OK only when the controller reports imported data; otherwise the
                // result stays as set by the close.
                this.DialogResult = DialogResult.OK;
            }
        }
        //
        private void ButtonFindDevice_Click(object sender, EventArgs e)
        {
            // Unlike Load, this does not call RefreshDriveInfo, so it lists whatever Devices the
            // controller currently holds; it is also the AcceptButton, so Enter triggers it.
            PopulateDeviceList();
        }
        //
        private void ComboBoxDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            ButtonControl();
        }
        //
        private void ButtonControl()
        {
            // Receive is enabled only while a device is selected.
            if (comboBoxDevice.SelectedIndex >= 0)
            {
                buttonReceive.Enabled = true;
            }
            else
            {
                buttonReceive.Enabled = false;
            }
        }
        //
        private void ButtonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.42.html");
            }
            catch (Exception ex)
            {
                // Any failure to open help is reported as a missing help file.
                ResourceManagerWrapper.ShowBLCustomError(AppStrings.appMsgHelpFileNotFound, ex);
            }
        }
        //
        private void FormFieldDevice_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1) 
            {
                // Every control wires its KeyDown here, so F1 opens help from any focused control.
                this.ButtonHelp_Click(sender, e);
            }
        }
        //
        protected override void Dispose(bool disposing)
        {
            // components owns toolTip1, so disposing it also releases the tooltip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        //
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFieldDevice));
            this.labelFieldDevice = new System.Windows.Forms.Label();
            this.groupBoxDeviceSettings = new System.Windows.Forms.GroupBox();
            this.labelDevice = new System.Windows.Forms.Label();
            this.comboBoxDevice = new System.Windows.Forms.ComboBox();
            this.buttonFindDevice = new System.Windows.Forms.Button();
            this.labelSuggestion = new System.Windows.Forms.Label();
            this.groupBoxChoice = new System.Windows.Forms.GroupBox();
            this.checkBoxFieldWorkPlan = new System.Windows.Forms.CheckBox();
            this.checkBoxTimeSeries = new System.Windows.Forms.CheckBox();
            this.buttonReceive = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.checkBoxDeleteDataFile = new System.Windows.Forms.CheckBox();
            this.statusStripFieldDevice = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelNoRapiDll = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBarFieldDevice = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabelFieldDevice = new System.Windows.Forms.ToolStripStatusLabel();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxDeviceSettings.SuspendLayout();
            this.groupBoxChoice.SuspendLayout();
            this.statusStripFieldDevice.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelFieldDevice
            // 
            resources.ApplyResources(this.labelFieldDevice, "labelFieldDevice");
            this.labelFieldDevice.Name = "labelFieldDevice";
            // 
            // groupBoxDeviceSettings
            // 
            this.groupBoxDeviceSettings.Controls.Add(this.labelDevice);
            this.groupBoxDeviceSettings.Controls.Add(this.comboBoxDevice);
            this.groupBoxDeviceSettings.Controls.Add(this.buttonFindDevice);
            this.groupBoxDeviceSettings.Controls.Add(this.labelSuggestion);
            resources.ApplyResources(this.groupBoxDeviceSettings, "groupBoxDeviceSettings");
            this.groupBoxDeviceSettings.Name = "groupBoxDeviceSettings";
            this.groupBoxDeviceSettings.TabStop = false;
            // 
            // labelDevice
            // 
            resources.ApplyResources(this.labelDevice, "labelDevice");
            this.labelDevice.Name = "labelDevice";
            // 
            // comboBoxDevice
            // 
            this.comboBoxDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDevice.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxDevice, "comboBoxDevice");
            this.comboBoxDevice.Name = "comboBoxDevice";
            this.comboBoxDevice.SelectedIndexChanged += new System.EventHandler(this.ComboBoxDevice_SelectedIndexChanged);
            this.comboBoxDevice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormFieldDevice_KeyDown);
            // 
            // buttonFindDevice
            // 
            resources.ApplyResources(this.buttonFindDevice, "buttonFindDevice");
            this.buttonFindDevice.Name = "buttonFindDevice";
            this.toolTip1.SetToolTip(this.buttonFindDevice, resources.GetString("buttonFindDevice.ToolTip"));
            this.buttonFindDevice.UseVisualStyleBackColor = true;
            this.buttonFindDevice.Click += new System.EventHandler(this.ButtonFindDevice_Click);
            this.buttonFindDevice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormFieldDevice_KeyDown);
            // 
            // labelSuggestion
            // 
            resources.ApplyResources(this.labelSuggestion, "labelSuggestion");
            this.labelSuggestion.Name = "labelSuggestion";
            // 
            // groupBoxChoice
            // 
            this.groupBoxChoice.Controls.Add(this.checkBoxFieldWorkPlan);
            this.groupBoxChoice.Controls.Add(this.checkBoxTimeSeries);
            resources.ApplyResources(this.groupBoxChoice, "groupBoxChoice");
            this.groupBoxChoice.Name = "groupBoxChoice";
            this.groupBoxChoice.TabStop = false;
            // 
            // checkBoxFieldWorkPlan
            // 
            resources.ApplyResources(this.checkBoxFieldWorkPlan, "checkBoxFieldWorkPlan");
            this.checkBoxFieldWorkPlan.Name = "checkBoxFieldWorkPlan";
            this.checkBoxFieldWorkPlan.UseVisualStyleBackColor = true;
            // 
            // checkBoxTimeSeries
            // 
            this.checkBoxTimeSeries.Checked = true;
            this.checkBoxTimeSeries.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.checkBoxTimeSeries, "checkBoxTimeSeries");
            this.checkBoxTimeSeries.Name = "checkBoxTimeSeries";
            this.checkBoxTimeSeries.UseVisualStyleBackColor = true;
            // 
            // buttonReceive
            // 
            resources.ApplyResources(this.buttonReceive, "buttonReceive");
            this.buttonReceive.Name = "buttonReceive";
            this.toolTip1.SetToolTip(this.buttonReceive, resources.GetString("buttonReceive.ToolTip"));
            this.buttonReceive.UseVisualStyleBackColor = true;
            this.buttonReceive.Click += new System.EventHandler(this.ButtonReceive_Click);
            this.buttonReceive.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormFieldDevice_KeyDown);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.toolTip1.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            this.buttonCancel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormFieldDevice_KeyDown);
            // 
            // checkBoxDeleteDataFile
            // 
            resources.ApplyResources(this.checkBoxDeleteDataFile, "checkBoxDeleteDataFile");
            this.checkBoxDeleteDataFile.Name = "checkBoxDeleteDataFile";
            this.checkBoxDeleteDataFile.UseVisualStyleBackColor = true;
            this.checkBoxDeleteDataFile.CheckedChanged += new System.EventHandler(this.CheckBoxDeleteDataFile_CheckedChanged);
            this.checkBoxDeleteDataFile.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormFieldDevice_KeyDown);
            // 
            // statusStripFieldDevice
            // 
            this.statusStripFieldDevice.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelNoRapiDll,
            this.toolStripProgressBarFieldDevice,
            this.toolStripStatusLabelFieldDevice});
            resources.ApplyResources(this.statusStripFieldDevice, "statusStripFieldDevice");
            this.statusStripFieldDevice.Name = "statusStripFieldDevice";
            this.statusStripFieldDevice.ShowItemToolTips = true;
            this.statusStripFieldDevice.SizingGrip = false;
            // 
            // toolStripStatusLabelNoRapiDll
            // 
            resources.ApplyResources(this.toolStripStatusLabelNoRapiDll, "toolStripStatusLabelNoRapiDll");
            this.toolStripStatusLabelNoRapiDll.Name = "toolStripStatusLabelNoRapiDll";
            // 
            // toolStripProgressBarFieldDevice
            // 
            this.toolStripProgressBarFieldDevice.Name = "toolStripProgressBarFieldDevice";
            resources.ApplyResources(this.toolStripProgressBarFieldDevice, "toolStripProgressBarFieldDevice");
            // 
            // toolStripStatusLabelFieldDevice
            // 
            this.toolStripStatusLabelFieldDevice.Name = "toolStripStatusLabelFieldDevice";
            resources.ApplyResources(this.toolStripStatusLabelFieldDevice, "toolStripStatusLabelFieldDevice");
            this.toolStripStatusLabelFieldDevice.Spring = true;
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.toolTip1.SetToolTip(this.buttonHelp, resources.GetString("buttonHelp.ToolTip"));
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.ButtonHelp_Click);
            this.buttonHelp.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormFieldDevice_KeyDown);
            // 
            // FormFieldDevice
            // 
            this.AcceptButton = this.buttonFindDevice;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.checkBoxDeleteDataFile);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonReceive);
            this.Controls.Add(this.groupBoxChoice);
            this.Controls.Add(this.groupBoxDeviceSettings);
            this.Controls.Add(this.labelFieldDevice);
            this.Controls.Add(this.statusStripFieldDevice);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormFieldDevice";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormFieldDevice_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormFieldDevice_FormClosed);
            this.Load += new System.EventHandler(this.FormFieldDevice_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormFieldDevice_KeyDown);
            this.groupBoxDeviceSettings.ResumeLayout(false);
            this.groupBoxChoice.ResumeLayout(false);
            this.groupBoxChoice.PerformLayout();
            this.statusStripFieldDevice.ResumeLayout(false);
            this.statusStripFieldDevice.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        //
        private delegate void DelegateComboBoxClear();
        /// <summary>
        /// The signatures match the form methods they wrap; Invoke passes the elements of its
        /// object array to these parameters in order.
        /// </summary>
        private delegate void DelegateComboBoxItemsAdd(string item);
        private delegate void DelegateComboBoxRefresh();
        private delegate void DelegateRefreshProgressBar(string message, int percentage);
    }
}
