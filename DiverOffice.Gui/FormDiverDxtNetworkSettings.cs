/*
 * Builds a three-tab settings dialog over the shared DxtNetworkController instance. The DiverGate
 * tab reads both session durations once, at construction, and writes them back only when Save is
 * pressed. The network and inclusion-list tabs are filled by LoadNetworks and LoadFilters, and
 * each action that can change the stored lists calls the matching loader afterwards, so the view
 * follows the controller. TabControlNetwork is public, which lets a caller reach the tabs, for
 * example to pick one before showing the dialog.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DiverOffice.BL;

namespace DiverOffice.Gui
{
    /// <summary>
    /// DiverGate and DXT network settings, on three tabs: 0 the DiverGate's wake-up and
    /// communication session durations, 1 the DXT networks (new, delete, set as default),
    /// 2 the DXT inclusion list (the DXT addresses the DiverGate works with: new, edit).
    /// </summary>
    public class FormDiverDxtNetworkSettings : Form
    {
        public TabControl TabControlNetwork;

        private readonly DxtNetworkController m_dxtNetworkController = DxtNetworkController.GetInstance();
        private readonly NumericUpDown m_numericWakeUpSession;
        private readonly NumericUpDown m_numericCommunicationSession;
        private readonly ListView m_listViewNetworks;
        private readonly ListBox m_listBoxFilters;

        public FormDiverDxtNetworkSettings()
        {
            Text = "DiverGate and DXT network settings";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(480, 360);

            TabControlNetwork = new TabControl { Dock = DockStyle.Fill };

            // 0: DiverGate sessions
            var pageDiverGate = new TabPage("DiverGate");
            // Math.Max raises a negative value from the controller to 0, because assigning a Value
            // below Minimum (0 by default) throws; 65535 is the largest unsigned 16-bit value.
            m_numericWakeUpSession = new NumericUpDown { Location = new Point(220, 16), Maximum = 65535, Value = Math.Max(0, m_dxtNetworkController.GetDgsWakeUpSession()) };
            m_numericCommunicationSession = new NumericUpDown { Location = new Point(220, 48), Maximum = 65535, Value = Math.Max(0, m_dxtNetworkController.GetDgsCommunicationSession()) };
            var buttonSaveSessions = new Button { Text = "Save", Location = new Point(220, 84) };
            buttonSaveSessions.Click += ButtonSaveSessions_Click;
            pageDiverGate.Controls.AddRange(new Control[]
            {
                new Label { Text = "Wake-up session (s):", Location = new Point(12, 19), AutoSize = true },
                m_numericWakeUpSession,
                new Label { Text = "Communication session (s):", Location = new Point(12, 51), AutoSize = true },
                m_numericCommunicationSession,
                buttonSaveSessions
            });

            // 1: DXT networks
            var pageNetworks = new TabPage("DXT networks");
            // Single, full-row selection lets SelectedNetworkId read exactly one row; with
            // HideSelection off the chosen row stays visible while a button has the focus.
            m_listViewNetworks = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
            m_listViewNetworks.Columns.Add("Network", 260);
            m_listViewNetworks.Columns.Add("ID", 80);
            m_listViewNetworks.Columns.Add("Default", 70);
            pageNetworks.Controls.Add(m_listViewNetworks);
            pageNetworks.Controls.Add(ButtonPanel(
                Button("New...", ButtonNewNetwork_Click),
                Button("Delete", ButtonDeleteNetwork_Click),
                Button("Set as default", ButtonDefaultNetwork_Click)));

            // 2: DXT inclusion list
            var pageInclusionList = new TabPage("DXT inclusion list");
            m_listBoxFilters = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            m_listBoxFilters.DoubleClick += ButtonEditFilter_Click;
            pageInclusionList.Controls.Add(m_listBoxFilters);
            pageInclusionList.Controls.Add(ButtonPanel(
                Button("New...", ButtonNewFilter_Click),
                Button("Edit...", ButtonEditFilter_Click)));

            TabControlNetwork.TabPages.AddRange(new[] { pageDiverGate, pageNetworks, pageInclusionList });
            // Close returns Cancel; no other result is needed, because every tab action saves its
            // change at once.
            var buttonClose = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
            var panelBottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
            panelBottom.Controls.Add(buttonClose);
            Controls.Add(TabControlNetwork);
            Controls.Add(panelBottom);
            CancelButton = buttonClose;

            // Both lists are loaded only after every control exists, since the loaders write into
            // them.
            LoadNetworks();
            LoadFilters();
        }

        /// <summary>
        /// Creates an auto-sized button that is already wired to its click handler, for the button
        /// panels on the tabs.
        /// </summary>
        private static Button Button(string text, EventHandler click)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// The panel docks at the bottom of a tab page; because it is added after the fill-docked
        /// list, the list keeps the remaining space above it.
        /// </summary>
        private static FlowLayoutPanel ButtonPanel(params Button[] buttons)
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, Padding = new Padding(4) };
            panel.Controls.AddRange(buttons);
            return panel;
        }

        private void LoadNetworks()
        {
            // The controller reloads its network list before the default ID and the table are
            // read, so the rows are built from a fresh load.
            m_dxtNetworkController.LoadNetworkList();
            int defaultNetworkId = m_dxtNetworkController.GetDefaultDxtNetwork();
            m_listViewNetworks.Items.Clear();
            foreach (DataRow row in m_dxtNetworkController.GetDxtNetworkList().Rows)
            {
                int networkId = (int)row["network_id"];
                // Each row shows the name, the ID as four upper-case hex digits (ID 4660 shows as
                // 1234) and Yes on the default network; the integer ID is kept in Tag for
                // SelectedNetworkId.
                var item = new ListViewItem(new[] { (string)row["network_name"], networkId.ToString("X4"), networkId == defaultNetworkId ? "Yes" : string.Empty }) { Tag = networkId };
                m_listViewNetworks.Items.Add(item);
            }
        }

        private void LoadFilters()
        {
            m_listBoxFilters.Items.Clear();
            foreach (string macAddress in m_dxtNetworkController.GetDxtFilterList())
            {
                // Entries are shown through Utility.InsertDashes; ButtonEditFilter_Click removes
                // every dash again to get back the stored form.
                m_listBoxFilters.Items.Add(Utility.InsertDashes(macAddress));
            }
        }

        private int? SelectedNetworkId
        {
            // Null unless exactly one row is selected; the Tag holds the integer network ID stored
            // by LoadNetworks.
            get { return m_listViewNetworks.SelectedItems.Count == 1 ? (int?)m_listViewNetworks.SelectedItems[0].Tag : null; }
        }

        private void ButtonSaveSessions_Click(object sender, EventArgs e)
        {
            // The cast to int loses nothing, because the spinners have no decimal places.
            m_dxtNetworkController.SetDgsWakeUpSession((int)m_numericWakeUpSession.Value);
            m_dxtNetworkController.SetCommunicationSession((int)m_numericCommunicationSession.Value);
        }

        private void ButtonNewNetwork_Click(object sender, EventArgs e)
        {
            using (var form = new FormNewDxtNetwork())
            {
                // Only an OK result reloads the list; a cancelled dialog leaves it as it is.
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    LoadNetworks();
                }
            }
        }

        private void ButtonDeleteNetwork_Click(object sender, EventArgs e)
        {
            // Nothing happens without a selected network or without a Yes to the confirmation.
            if (SelectedNetworkId == null
                || MessageBox.Show(AppStrings.appMsgDeleteDxtNetwork, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            // The default network stays: the DiverGate works on it.
            if (SelectedNetworkId == m_dxtNetworkController.GetDefaultDxtNetwork() || !m_dxtNetworkController.DeleteSelectedNetwork(SelectedNetworkId.Value))
            {
                // One warning covers both the refused default network and a delete that the
                // controller reports as failed; the short-circuit means DeleteSelectedNetwork is
                // never called for the default network.
                MessageBox.Show(AppStrings.appMsgCannotDeleteDxtNetwork, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            // The list is reloaded whether or not the delete went through, so it matches the
            // controller either way.
            LoadNetworks();
        }

        private void ButtonDefaultNetwork_Click(object sender, EventArgs e)
        {
            if (SelectedNetworkId != null)
            {
                // The Default column is worked out at load time, so the whole list is rebuilt to
                // move the Yes mark.
                m_dxtNetworkController.SetSelectedNetworkAsDefault(SelectedNetworkId.Value);
                LoadNetworks();
            }
        }

        private void ButtonNewFilter_Click(object sender, EventArgs e)
        {
            using (var form = new FormNewDxtFilter())
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    LoadFilters();
                }
            }
        }

        private void ButtonEditFilter_Click(object sender, EventArgs e)
        {
            // A double-click also runs this handler, so a click with nothing selected must be
            // ignored.
            if (m_listBoxFilters.SelectedItem == null)
            {
                return;
            }
            string macAddress = (string)m_listBoxFilters.SelectedItem;
            // The edit form gets the address without dashes as the one to replace, and the dashed
            // form to show in its masked box.
            using (var form = new FormEditDxtFilter { CurrentMacAddress = macAddress.Replace("-", string.Empty), MaskedTextBoxNewMacAddress = macAddress })
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    LoadFilters();
                }
            }
        }
    }
}
