using System;
using System.Drawing;
using System.Windows.Forms;
using DiverOffice.Gui.Properties;

namespace DiverOffice.Gui
{
    /// <summary>
    /// The start-up picture. It runs ShowDialog on its own thread and closes itself after a few
    /// seconds; the main window only waits for that thread to end.
    /// </summary>
    public class FormSplashScreen : Form
    {
        private const int SHOW_MILLISECONDS = 2500;
        private readonly Timer m_timer;

        public FormSplashScreen()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;

            Image picture = Resources.splash_diver_office;
            ClientSize = picture != null ? picture.Size : new Size(480, 300);
            Controls.Add(new PictureBox { Dock = DockStyle.Fill, Image = picture, SizeMode = PictureBoxSizeMode.StretchImage });

            m_timer = new Timer { Interval = SHOW_MILLISECONDS };
            // Ending the dialog through DialogResult also works while a modal form of the main thread
            // has disabled this one; Mono drops Close() then.
            m_timer.Tick += (sender, e) => { m_timer.Stop(); DialogResult = DialogResult.OK; };
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            m_timer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
