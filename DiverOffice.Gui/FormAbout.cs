using System.Drawing;
using System.Windows.Forms;
using DiverOffice.Gui.Properties;

namespace DiverOffice.Gui
{
    /// <summary>
    /// Help > About: product name, version and year, with the licence agreement and the
    /// third-party notices.
    /// </summary>
    public class FormAbout : Form
    {
        public FormAbout()
        {
            Text = "About " + Application.ProductName;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(520, 460);

            // Zoom scales the resource image to fit the fixed 96 by 96 box while keeping its
            // aspect ratio.
            var picture = new PictureBox { Image = Resources.about_Diver_Office, SizeMode = PictureBoxSizeMode.Zoom, Location = new Point(12, 12), Size = new Size(96, 96) };
            var labelProduct = new Label
            {
                Location = new Point(120, 12),
                Size = new Size(388, 96),
                Text = Application.ProductName + System.Environment.NewLine + "Version " + Application.ProductVersion + System.Environment.NewLine + "© " + Resources.ProductYear
            };
            var tabs = new TabControl { Location = new Point(12, 118), Size = new Size(496, 296) };
            tabs.TabPages.Add(TextPage("License agreement", Resources.DRARETOR_Delft_EULA));
            tabs.TabPages.Add(TextPage("Third-party notices", Resources.tplnotices));
            var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(433, 424) };
            Controls.AddRange(new Control[] { picture, labelProduct, tabs, buttonOk });
            AcceptButton = buttonOk;
            CancelButton = buttonOk;
        }

        /// <summary>
        /// Wraps a text in a tab page that is filled by a read-only, vertically scrolling text box;
        /// a null text shows as an empty box instead of failing.
        /// </summary>
        private static TabPage TextPage(string title, string text)
        {
            var page = new TabPage(title);
            page.Controls.Add(new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Text = text ?? string.Empty });
            return page;
        }
    }
}
