using System;
using System.Drawing;
using System.Windows.Forms;

namespace DiverOffice.Gui
{
    /// <summary>
    /// Shown when the database layer starts copying an old SQL CE database into the new format.
    /// The copy runs on the calling thread right after this modal dialog returns, so the dialog
    /// tells the user, shows itself for a moment and closes on its own.
    /// </summary>
    public class FormCopySqlCeToSQLite : Form
    {
        private const int SHOW_MILLISECONDS = 1500;
        private readonly Timer m_timer;

        public FormCopySqlCeToSQLite()
        {
            Text = ResourceManagerWrapper.ApplicationTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 90);

            Controls.Add(new Label { Text = "Copying the database into the new format. This can take a few minutes.", Location = new Point(12, 12), Size = new Size(356, 34) });
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new Point(12, 54), Size = new Size(356, 20) });

            m_timer = new Timer { Interval = SHOW_MILLISECONDS };
            m_timer.Tick += (sender, e) => { m_timer.Stop(); Close(); };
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
