/*
 * A modal dialog that connects to one or more DXT units, shows their addresses, and lets the user
 * move them all to a network chosen from the stored network list. While it is open, a timer polls
 * every unit every five seconds, counts down a session limit on a status bar, and closes the
 * dialog with Abort if any unit fails to answer or the limit is reached. Load connects the units
 * and starts the timer. Apply stops the timer before it writes the new network id to each unit.
 * Closing always stops the timer and disconnects every address.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DiverOffice.BL;

namespace DiverOffice.Gui
{
    //-----------------------------------------------------------------------------------------------
    // FormDxtSettings
    //-----------------------------------------------------------------------------------------------
    public class FormDxtSettings : Form
    {
        private static NLog.Logger nLogger = NLog.LogManager.GetCurrentClassLogger();

        private DxtNetworkController m_dxtNetworkController;
        private DxtController m_dxtController;
        /// <summary>
        /// Network rows in the order they were added to the combo box, so a combo index is also a
        /// row index here.
        /// </summary>
        private DataTable dtDxtNetwork;
        private List<byte[]> m_dxtAddresses;
        private const int m_KeepAliveInterval = 5000; // 5 seconds
        /// <summary>
        /// Number of five-second ticks allowed per session; integer division, so a setting of 60
        /// gives 12 and any setting below 5 gives 0.
        /// </summary>
        private int m_NumberOfSuccessiveKeepAliveActionsAllowed = (Properties.Settings.Default.CommuncationSessionDuration / 5);
        /// <summary>
        /// Successful ticks since the timer was last switched on or off.
        /// </summary>
        private int m_NumberOfKeepAliveActions;

        private System.ComponentModel.IContainer components;
        private Button buttonClose;
        private ComboBox comboBoxNetworkList;
        private Button buttonApply;
        private Label labelNetworkName;
        private Panel panel1;
        private StatusStrip statusStripKeepDxtAlive;
        private ToolStripProgressBar toolStripProgressBarKeepDxtAlive;
        private ToolStripStatusLabel toolStripLabelKeepDxtAlive;
        private Timer timerKeepDxtAlive;
        private PictureBox pictureBox1;
        private Label labelWarning;
        private Button buttonHelp;
        private Label labelLocation;
        private Label labelLocationValue;

        //---------------------
        // CONSTRUCTOR
        //---------------------
        public FormDxtSettings(List<byte[]> dxtAddresses)
        {
            InitializeComponent();
            bool tmp = false;
            labelLocationValue.Text = string.Empty;
            // With six or fewer addresses each goes on its own line; with more they are laid out
            // two per line. For 8 addresses the 1st gets ten spaces after it and the 2nd a
            // newline, and so on. An address {0x0A,0x1B} is shown as "0A 1B".
            int n = dxtAddresses.Count;
            foreach (byte[] b in dxtAddresses)
            {
                labelLocationValue.Text += BitConverter.ToString(b).Replace("-", " ");

                if (n <= 6)
                {
                    labelLocationValue.Text += "\n";
                }
                else if (tmp == true)
                {
                    labelLocationValue.Text += "\n";
                }
                else
                {
                    labelLocationValue.Text += "          ";
                }

                // Flips after every address, so with more than six addresses every second address
                // ends its line.
                tmp = !tmp;
            }
            m_dxtAddresses = dxtAddresses;
        } //  FormDxtSettings()

        //---------------------
        // BUTTON CLOSE CLICK
        //---------------------
        private void ButtonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //---------------------
        // INIT STATUS BAR
        //---------------------
        private void InitTimeoutStatusBar()
        {
            // Runs before the timer is started in Load, so the first tick already uses the
            // five-second interval.
            timerKeepDxtAlive.Interval = m_KeepAliveInterval;
            toolStripProgressBarKeepDxtAlive.Value = 100;
            // Seconds left, shown as interval times (allowed - 1). With 12 allowed ticks this is
            // 5000*11/1000 = 55.
            toolStripLabelKeepDxtAlive.Text = string.Format(AppStrings.appDxtTimeout, ((m_KeepAliveInterval * (m_NumberOfSuccessiveKeepAliveActionsAllowed - 1)) / 1000));
        } // InitTimeoutStatusBar()
        //---------------------
        // LOAD FORM
        //---------------------
        private void FormDxtSettings_Load(object sender, EventArgs e)
        {
            m_dxtController = DxtController.GetInstance();
            foreach (byte[] b in m_dxtAddresses)
            {
                // Each unit is connected here, and FormClosing disconnects it again.
                m_dxtController.ConnectToDXT(b);
            }

            m_dxtNetworkController = DxtNetworkController.GetInstance();
            dtDxtNetwork = m_dxtNetworkController.GetDxtNetworkList();
            InitTimeoutStatusBar();
            // Also resets the counter and the bar, and overwrites the label set just above with 5
            // * allowed seconds.
            DxtKeepAliveOn_Off(true); // Start the Keep Alive Timeout

            int defNetworkId = m_dxtNetworkController.GetDefaultDxtNetwork();
            int index = 0, defIndex = 0;
            foreach (DataRow row in dtDxtNetwork.Rows)
            {
                string networkName = (string)row["network_name"];
                comboBoxNetworkList.Items.Add(networkName);
                if ((int)row["network_id"] == defNetworkId)
                {
                    // If no row matches the default id, defIndex stays 0 and the first network is
                    // preselected.
                    defIndex = index;
                }
                index++;
            }
            comboBoxNetworkList.SelectedIndex = defIndex;
            buttonApply.Select();
        } //  FormDxtSettings_Load()

        //---------------------
        // BUTTON APPLY CLICK
        //---------------------
        private void ButtonApply_Click(object sender, EventArgs e)
        {
            // Every control is disabled so the user can't start a second write or close the dialog
            // while the units are being updated.
            buttonApply.Enabled = false;
            buttonClose.Enabled = false;
            buttonHelp.Enabled = false;
            comboBoxNetworkList.Enabled = false;
            this.Cursor = Cursors.WaitCursor;

            int networkId = (int)dtDxtNetwork.Rows[comboBoxNetworkList.SelectedIndex]["network_id"];
            int defNetworkId = m_dxtNetworkController.GetDefaultDxtNetwork();
            // Choosing the current default network writes nothing and just closes the dialog.
            if (defNetworkId != networkId)
            {
                // Stops keep-alive polling so no settings read is mixed in with the writes, and no
                // tick can abort the dialog partway through.
                DxtKeepAliveOn_Off(false); // Stop the Keep Alive Timeout
                foreach (byte[] b in m_dxtAddresses)
                {
                    if (m_dxtController.SetDxtNetworkId(b, networkId)) // Set the new network on the DXT
                    {
                        // OK is set if at least one unit accepts the new id. A unit that fails is
                        // not logged.
                        DialogResult = DialogResult.OK;
                        // Ids are logged in hex, for example 26 becomes "1A".
                        string OldNetName = m_dxtNetworkController.GetNetworkName(defNetworkId) + " - [" + defNetworkId.ToString("X") + "]";
                        string NewNetName = m_dxtNetworkController.GetNetworkName(networkId) + " - [" + networkId.ToString("X") + "]";
                        nLogger.Info("DXT-Address: " + Utility.ByteArrayToHexString(b) + " - Old Network: " + OldNetName + " - New Network: " + NewNetName); // Log
                    }
                }
            }

            this.Cursor = Cursors.Default;
            this.Close();
        } //  ButtonApply_Click()

        //--------------------------
        // TIMER KEEP DXT ALIVE TICK
        //--------------------------
        private void TimerKeepDxtAlive_Tick(object sender, EventArgs e)
        {
            bool ok = m_dxtAddresses.Count > 0;
            foreach (byte[] b in m_dxtAddresses)
            {
                DxtController.DxtSettings dxtSettings = new DxtController.DxtSettings();
                // GetDxtSettings is called first, so every unit is polled even after an earlier
                // one has failed.
                ok = m_dxtController.GetDxtSettings(b, ref dxtSettings) && ok;
            }
            // ok is true only if every unit in the list replies; every unit is still polled.
            // With no addresses ok stays false, so the dialog aborts on the
            // first tick. The counter is only incremented when ok is true, because of
            // short-circuit evaluation.
            if (ok == false || ++m_NumberOfKeepAliveActions >= m_NumberOfSuccessiveKeepAliveActionsAllowed) // No response from DXT OR timeout
            {
                timerKeepDxtAlive.Stop(); // Stop the Timer
                DialogResult = DialogResult.Abort;
                this.Close();
                return;
            }

            // Remaining share of the session. With 12 allowed ticks and 3 used, the bar shows 100
            // - 25 = 75 and the label 5 * (12 - 3) = 45 seconds.
            int m_ProgressBarValue = 100 - (int)(((double)m_NumberOfKeepAliveActions / m_NumberOfSuccessiveKeepAliveActionsAllowed) * 100);

            // Clamped to the 0..100 range because the progress bar rejects values outside it.
            if (m_ProgressBarValue > 100)
            {
                m_ProgressBarValue = 100;
            }

            if (m_ProgressBarValue < 0)
            {
                m_ProgressBarValue = 0;
            }
            
            toolStripProgressBarKeepDxtAlive.Value = m_ProgressBarValue; // Update the statusbar
            toolStripLabelKeepDxtAlive.Text = string.Format(AppStrings.appDxtTimeout, ((m_KeepAliveInterval / 1000) * (m_NumberOfSuccessiveKeepAliveActionsAllowed - m_NumberOfKeepAliveActions)));
        } //  TimerKeepDxtAlive_Tick()

        //--------------------
        // DXT KEEP ALIVE ON/OFF
        //--------------------
        private void DxtKeepAliveOn_Off(bool On)
        {
            // Enabled and Start/Stop do the same thing on a WinForms timer.
            timerKeepDxtAlive.Enabled = On; // Enables/Disables the Timer
            if (On)
            {
                timerKeepDxtAlive.Start();
            }
            else
            {
                timerKeepDxtAlive.Stop();
            }
            statusStripKeepDxtAlive.Visible = On; // Show/Hide the statusBar
            // Switching the timer either way starts a new session count at zero, with a full bar.
            m_NumberOfKeepAliveActions = 0;
            toolStripProgressBarKeepDxtAlive.Value = 100;
            toolStripLabelKeepDxtAlive.Text = string.Format(AppStrings.appDxtTimeout, (5 * m_NumberOfSuccessiveKeepAliveActionsAllowed)); // Back to start
        } // DxtKeepAliveOn_Off()

        //-----------------
        // FORM CLOSING
        //-----------------
        private void FormDxtSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close path (Close, Apply, or an Abort from a tick), so polling stops
            // before the units are disconnected.
            DxtKeepAliveOn_Off(false);

            foreach (byte[] b in m_dxtAddresses)
            {
                m_dxtController.DisconnectFromDXT(b);
            }
        } //  FormDxtSettings_FormClosing()

        //-----------------
        // BUTTON HELP CLICK
        //-----------------
        private void ButtonHelp_Click(object sender, EventArgs e)
        {
            // The finally block puts the default cursor back even when opening the help file
            // throws.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.82.html");
            }
            catch (Exception ex)
            {
                // A help file that is missing or fails to open is reported to the user and not
                // rethrown, so the dialog stays open.
                ResourceManagerWrapper.ShowBLCustomError(AppStrings.appMsgHelpFileNotFound, ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        } //  ButtonHelp_Click()

        //-----------------
        // FORM KEY DOWN
        //-----------------
        private void FormDxtSettings_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 reuses the Help button's handler, so it shows the same wait cursor and the same
            // error handling.
            if (e.KeyCode == Keys.F1)
            {
                this.ButtonHelp_Click(sender, e);
            }
        } //  FormDxtSettings_KeyDown()

        //-----------------
        // DISPOSE
        //-----------------
        protected override void Dispose(bool disposing)
        {
            // The timer was created inside components, so disposing the container also disposes
            // the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        } //  Dispose()

        //-----------------
        // INITIALIZE COMPONENT
        //-----------------
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDxtSettings));
            this.buttonClose = new Button();
            this.comboBoxNetworkList = new ComboBox();
            this.buttonApply = new Button();
            this.labelNetworkName = new Label();
            this.panel1 = new Panel();
            this.buttonHelp = new Button();
            this.statusStripKeepDxtAlive = new StatusStrip();
            this.toolStripProgressBarKeepDxtAlive = new ToolStripProgressBar();
            this.toolStripLabelKeepDxtAlive = new ToolStripStatusLabel();
            this.timerKeepDxtAlive = new Timer(this.components);
            this.pictureBox1 = new PictureBox();
            this.labelWarning = new Label();
            this.labelLocation = new Label();
            this.labelLocationValue = new Label();
            this.panel1.SuspendLayout();
            this.statusStripKeepDxtAlive.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.ButtonClose_Click);
            // 
            // comboBoxNetworkList
            // 
            resources.ApplyResources(this.comboBoxNetworkList, "comboBoxNetworkList");
            this.comboBoxNetworkList.FormattingEnabled = true;
            this.comboBoxNetworkList.Name = "comboBoxNetworkList";
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new EventHandler(this.ButtonApply_Click);
            // 
            // labelNetworkName
            // 
            resources.ApplyResources(this.labelNetworkName, "labelNetworkName");
            this.labelNetworkName.Name = "labelNetworkName";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.buttonHelp);
            this.panel1.Controls.Add(this.buttonApply);
            this.panel1.Controls.Add(this.buttonClose);
            this.panel1.Name = "panel1";
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new EventHandler(this.ButtonHelp_Click);
            // 
            // statusStripKeepDxtAlive
            // 
            resources.ApplyResources(this.statusStripKeepDxtAlive, "statusStripKeepDxtAlive");
            this.statusStripKeepDxtAlive.Items.AddRange(new ToolStripItem[] {
                this.toolStripProgressBarKeepDxtAlive,
                this.toolStripLabelKeepDxtAlive});
            this.statusStripKeepDxtAlive.Name = "statusStripKeepDxtAlive";
            this.statusStripKeepDxtAlive.SizingGrip = false;
            // 
            // toolStripProgressBarKeepDxtAlive
            // 
            resources.ApplyResources(this.toolStripProgressBarKeepDxtAlive, "toolStripProgressBarKeepDxtAlive");
            this.toolStripProgressBarKeepDxtAlive.Name = "toolStripProgressBarKeepDxtAlive";
            // 
            // toolStripLabelKeepDxtAlive
            // 
            resources.ApplyResources(this.toolStripLabelKeepDxtAlive, "toolStripLabelKeepDxtAlive");
            this.toolStripLabelKeepDxtAlive.Name = "toolStripLabelKeepDxtAlive";
            // 
            // timerKeepDxtAlive
            // 
            this.timerKeepDxtAlive.Tick += new EventHandler(this.TimerKeepDxtAlive_Tick);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // labelWarning
            // 
            resources.ApplyResources(this.labelWarning, "labelWarning");
            this.labelWarning.ForeColor = Color.Red;
            this.labelWarning.Name = "labelWarning";
            // 
            // labelLocation
            // 
            resources.ApplyResources(this.labelLocation, "labelLocation");
            this.labelLocation.Name = "labelLocation";
            // 
            // labelLocationValue
            // 
            resources.ApplyResources(this.labelLocationValue, "labelLocationValue");
            this.labelLocationValue.Name = "labelLocationValue";
            // 
            // FormDxtSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.labelLocationValue);
            this.Controls.Add(this.labelLocation);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.statusStripKeepDxtAlive);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelNetworkName);
            this.Controls.Add(this.comboBoxNetworkList);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FormDxtSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new FormClosingEventHandler(this.FormDxtSettings_FormClosing);
            this.Load += new EventHandler(this.FormDxtSettings_Load);
            this.KeyDown += new KeyEventHandler(this.FormDxtSettings_KeyDown);
            this.panel1.ResumeLayout(false);
            this.statusStripKeepDxtAlive.ResumeLayout(false);
            this.statusStripKeepDxtAlive.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        } //  InitializeComponent()

    } // FormDxtSettings
} // DiverOffice.Gui
