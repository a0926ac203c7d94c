/*
 * Builds a DiverGate dialog over the shared DxtController. The DXT list is filled from the
 * DxtNetworkController inclusion list at construction, and the DiverGate details are read once the
 * form is shown and again on Read DiverGate. Each list item carries its DXT address as bytes in
 * its Tag; Connect works on the selected item and Network on the checked ones. Communication runs
 * on the UI thread behind a wait cursor, and ShowStatus forces a repaint so the status text
 * appears before each blocking call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DiverOffice.BL;
using DiverOffice.Gui.Properties;

namespace DiverOffice.Gui
{
    /// <summary>
    /// Works with the DXTs (wireless Diver transmitters) through the DiverGate on the
    /// communication port: shows the DiverGate, lists the DXTs of the inclusion list, connects
    /// to one and opens FormDiver on it (read, program, download), moves the checked DXTs to
    /// another network (FormDxtSettings), and sends the DiverGate to sleep.
    /// </summary>
    public class FormDiverGate : Form
    {
        private readonly DxtController m_dxtController = DxtController.GetInstance();
        private readonly Label m_labelDiverGate;
        private readonly ListView m_listViewDxts;
        private readonly ToolStripStatusLabel m_statusLabel;

        public FormDiverGate()
        {
            Text = "DiverGate";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(520, 400);

            m_labelDiverGate = new Label { Dock = DockStyle.Top, Height = 60, Padding = new Padding(6) };
            m_listViewDxts = new ListView { Dock = DockStyle.Fill, View = View.Details, CheckBoxes = true, FullRowSelect = true, MultiSelect = false, HideSelection = false };
            m_listViewDxts.Columns.Add("DXT address", 240);
            m_listViewDxts.DoubleClick += ButtonConnect_Click;

            var toolStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
            // Read DiverGate is wired through a lambda because ReadDiverGate does not have the
            // event-handler signature.
            toolStrip.Items.Add(new ToolStripButton("Read DiverGate", Resources.Scan, (sender, e) => ReadDiverGate()));
            toolStrip.Items.Add(new ToolStripButton("Add DXT...", Resources.AddToInclusionList, ButtonAddDxt_Click));
            toolStrip.Items.Add(new ToolStripButton("Connect", Resources.Connect_to_DXT, ButtonConnect_Click));
            toolStrip.Items.Add(new ToolStripButton("Network...", Resources.DiverSettings16, ButtonNetwork_Click));
            toolStrip.Items.Add(new ToolStripButton("Sleep", Resources.Sleep, ButtonSleep_Click));
            // Every tool button shows both its image and its text.
            foreach (ToolStripItem item in toolStrip.Items)
            {
                item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            }
            var statusStrip = new StatusStrip();
            m_statusLabel = new ToolStripStatusLabel();
            statusStrip.Items.Add(m_statusLabel);

            Controls.Add(m_listViewDxts);
            Controls.Add(m_labelDiverGate);
            Controls.Add(toolStrip);
            Controls.Add(statusStrip);
            LoadDxts();
        }

        /// <summary>
        /// The DiverGate is read only once the form is on screen, so the wait cursor and the status
        /// text appear on a window that has been drawn.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ReadDiverGate();
        }

        /// <summary>
        /// Refresh repaints at once, because the UI thread is about to block on the port and would
        /// not draw the new text otherwise.
        /// </summary>
        private void ShowStatus(string text)
        {
            m_statusLabel.Text = text;
            Refresh();
        }

        private void ReadDiverGate()
        {
            Cursor = Cursors.WaitCursor;
            ShowStatus(AppStrings.appDxtInitDiverGate);
            try
            {
                // Queries go out only after DiverGateExitDataMode succeeds; a false return leaves
                // just a timeout message in the label.
                if (!m_dxtController.DiverGateExitDataMode())
                {
                    m_labelDiverGate.Text = AppStrings.appMsgDxtConnectionTimedOut;
                    return;
                }
                DxtController.DiverGateType diverGateType = DxtController.DiverGateType.Unknown;
                // The type starts as Unknown and is filled in through the ref parameter by the
                // same call that returns the firmware version.
                string firmwareVersion = m_dxtController.GetFirmwareVersionDiverGate(ref diverGateType);
                DxtController.DiverGateMSettings shortRange = m_dxtController.GetDiverGateShortRangeParameters();
                // A missing network ID shows as an empty text instead of being converted.
                string networkId = shortRange.NetworkId == null ? string.Empty : DxtController.NetworkIdByteToString(shortRange.NetworkId);
                m_labelDiverGate.Text = string.Format("DiverGate {0} ({1}), firmware {2}\r\nNetwork {3}, wake-up session {4} s",
                    m_dxtController.GetSerialNumberDiverGate(), diverGateType, firmwareVersion, networkId, shortRange.WakeupSessionDuration);
            }
            catch (Exception ex)
            {
                // A communication failure is reported, and the finally block still clears the
                // status and restores the cursor.
                ResourceManagerWrapper.ShowCommunicationError(ex);
            }
            finally
            {
                ShowStatus(string.Empty);
                Cursor = Cursors.Default;
            }
        }

        private void LoadDxts()
        {
            m_listViewDxts.Items.Clear();
            foreach (string macAddress in DxtNetworkController.GetInstance().GetDxtFilterList())
            {
                // The text is the dashed display form; Tag keeps the address as a byte array,
                // which is what ConnectToDXT and FormDxtSettings take.
                m_listViewDxts.Items.Add(new ListViewItem(Utility.InsertDashes(macAddress)) { Tag = Utility.HexStringToByteArray(macAddress) });
            }
        }

        private void ButtonAddDxt_Click(object sender, EventArgs e)
        {
            using (var form = new FormNewDxtFilter())
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    LoadDxts();
                }
            }
        }

        private void ButtonConnect_Click(object sender, EventArgs e)
        {
            // Connect works on the one selected row, not on the checked rows; a double-click also
            // ends up here.
            if (m_listViewDxts.SelectedItems.Count != 1)
            {
                return;
            }
            byte[] dxtAddress = (byte[])m_listViewDxts.SelectedItems[0].Tag;
            Cursor = Cursors.WaitCursor;
            ShowStatus(AppStrings.appDxtRetrieveInfo);
            try
            {
                if (!m_dxtController.ConnectToDXT(dxtAddress))
                {
                    MessageBox.Show(AppStrings.appMsgDxtConnectionTimedOut, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // FormDiver opens on the DXT path (ButtonClicked.diver) for any Diver type, with
                // the configured communication session duration; the dialog is modal, so the DXT
                // stays connected for as long as it is open.
                using (var formDiver = new FormDiver(ButtonClicked.diver, DxtController.DiverType.DiverAll, dxtAddress, Settings.Default.CommuncationSessionDuration, false))
                {
                    formDiver.ShowDialog(this);
                }
                m_dxtController.DisconnectFromDXT(dxtAddress);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommunicationError(ex);
            }
            finally
            {
                ShowStatus(string.Empty);
                Cursor = Cursors.Default;
            }
        }

        private void ButtonNetwork_Click(object sender, EventArgs e)
        {
            // Only checked rows are collected; with none checked the button does nothing.
            var dxtAddresses = new List<byte[]>();
            foreach (ListViewItem item in m_listViewDxts.CheckedItems)
            {
                dxtAddresses.Add((byte[])item.Tag);
            }
            if (dxtAddresses.Count == 0)
            {
                return;
            }
            using (var form = new FormDxtSettings(dxtAddresses))
            {
                // An Abort result from FormDxtSettings is reported as all DXTs having timed out.
                if (form.ShowDialog(this) == DialogResult.Abort)
                {
                    MessageBox.Show(AppStrings.appMsgDxtAllDxtTimedOut, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        private void ButtonSleep_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                bool asleep = m_dxtController.DeepSleepDiverGate();
                // The returned flag chooses both the message text and its icon.
                MessageBox.Show(asleep ? AppStrings.msgDxtPutToSleep : AppStrings.msgCannotPutDxtToSleep, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK,
                    asleep ? MessageBoxIcon.Information : MessageBoxIcon.Exclamation);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
