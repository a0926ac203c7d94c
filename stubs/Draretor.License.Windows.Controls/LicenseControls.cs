// Stand-in for the maker's licence WinForms controls (activation, machine UID, licence info).
// The licence component always refuses: activation never validates, no machine UID is issued
// (ShowUID throws, so the caller hides that page), and the info control shows that no licence is in force.
using System;
using System.Windows.Forms;
using Draretor.DiverOffice.License;
using Draretor.DiverOffice.License.Core;

namespace Draretor.License.Windows.Controls
{
    public class LicenseActivateControl : UserControl
    {
        private readonly TextBox m_textBoxLicense = new TextBox { Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };

        public LicenseActivateControl()
        {
            Controls.Add(m_textBoxLicense);
        }

        public string AppName { get; set; }

        public Type LicenseObjectType { get; set; }

        public byte[] CertificatePublicKeyData { get; set; }

        public bool ShowMessageAfterValidation { get; set; }

        /// <summary>The licence text pasted into the control.</summary>
        public string LicenseBASE64String
        {
            get { return m_textBoxLicense.Text; }
        }

        /// <summary>Always fails: the pasted text is handed to the refusing licence handler.</summary>
        public bool ValidateLicense(out bool restartRequired)
        {
            restartRequired = false;
            LicenseStatus status;
            bool valid = LicenseHandler.ParseLicenseFromBASE64String(LicenseObjectType, LicenseBASE64String, CertificatePublicKeyData, out status) != null;
            if (!valid && ShowMessageAfterValidation)
            {
                MessageBox.Show("The licence is not valid (" + status + ").", AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return valid;
        }
    }

    public class LicenseUIDControl : UserControl
    {
        public string AppName { get; set; }

        /// <summary>No machine UID can be issued here; the caller hides its page on this error.</summary>
        public void ShowUID()
        {
            // The caller removes this control's tab page on the error below. Mono's TabControl
            // then leaves the page that takes its place hidden, so the selection is set again.
            var tabControl = Parent?.Parent as TabControl;
            if (tabControl != null)
            {
                tabControl.ControlRemoved += (sender, e) =>
                {
                    if (e.Control != Parent) return;
                    var page = tabControl.SelectedTab;
                    tabControl.SelectedTab = null;
                    tabControl.SelectedTab = page;
                };
            }
            throw new NotSupportedException("No licence UID is available on this system.");
        }
    }

    public class LicenseInfoControl : UserControl
    {
        private readonly Label m_labelInfo = new Label { Dock = DockStyle.Fill };

        public LicenseInfoControl()
        {
            Controls.Add(m_labelInfo);
        }

        public string DateFormat { get; set; }

        public string DateTimeFormat { get; set; }

        public void ShowLicenseInfo(DraretorLicense license)
        {
            m_labelInfo.Text = license == null ? "No valid licence." : "Licence: " + license;
        }
    }
}
