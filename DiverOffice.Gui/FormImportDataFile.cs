using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DiverOffice.BL;

namespace DiverOffice.Gui
{
    /// <summary>
    /// Imports Diver data files (.MON, .DAT, ...) into the current project through the
    /// ImportingController, showing the progress and then the report. Closes with
    /// DialogResult.Yes when a data series was imported; m_lastDataSerie is the last one.
    /// </summary>
    public class FormImportDataFile : Form
    {
        /// <summary>
        /// Stays -1 when no series was saved, and OnFormClosing then answers DialogResult.No.
        /// </summary>
        public int m_lastDataSerie = -1;

        private readonly string[] m_fileNames;
        private readonly ProgressBar m_progressBar;
        private readonly Label m_labelFile;
        private readonly TextBox m_textBoxReport;
        private readonly Button m_buttonClose;

        public FormImportDataFile(string[] fileNames)
        {
            m_fileNames = fileNames;
            Text = AppStrings.appImportDiverDataTitle;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(600, 400);

            m_labelFile = new Label { Dock = DockStyle.Top, Height = 24, Padding = new Padding(6, 6, 6, 0), AutoEllipsis = true };
            m_progressBar = new ProgressBar { Dock = DockStyle.Top, Height = 20 };
            m_textBoxReport = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };
            m_buttonClose = new Button { Text = "Close", Enabled = false };
            m_buttonClose.Click += (sender, e) => Close();
            var panelBottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
            panelBottom.Controls.Add(m_buttonClose);
            Controls.Add(m_textBoxReport);
            Controls.Add(m_progressBar);
            Controls.Add(m_labelFile);
            Controls.Add(panelBottom);
        }

        /// <summary>
        /// The import runs synchronously on the UI thread once the form is first shown. Only the
        /// DoEvents call in the progress handler lets the window repaint meanwhile.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Cursor = Cursors.WaitCursor;
            ImportingController importingController = ImportingController.Instance;
            importingController.ShowProgressEvent += ImportingController_ShowProgressEvent;
            importingController.AskMONFileFromLDM += ImportingController_AskMONFileFromLDM;
            // The main window lets go of this question while its import dialog runs.
            IncompleteDataController.GetInstance().AskUserDiverTypeId += IncompleteDataController_AskUserDiverTypeId;
            try
            {
                importingController.ValidateDataFiles(m_fileNames);
                // The validation report is taken before the rejected files are removed and the
                // rest are saved. The import report is later put in front of it.
                string report = importingController.GiveReportAfterValidate();
                importingController.RemoveWrongDataFiles();
                importingController.SaveDataFiles();
                // If saving throws, this line is skipped and m_lastDataSerie stays -1.
                m_lastDataSerie = importingController.LastDataSerieSaved;
                report = importingController.GiveImportReport() + report;
                // Line ends are first reduced to \n so existing \r\n pairs are not doubled, then
                // widened to the \r\n a multiline TextBox needs to break lines. Example:
                // "a\r\nb\nc" becomes "a\r\nb\r\nc".
                m_textBoxReport.Text = report.Replace("\r\n", "\n").Replace("\n", "\r\n");
            }
            catch (DataBLException ex)
            {
                ResourceManagerWrapper.ShowDBError(ex.Message, ex);
            }
            catch (CustomBLException ex)
            {
                ResourceManagerWrapper.ShowBLCustomError(ex.Message, ex);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                // Detaching in finally stops the singleton controllers from calling this form's
                // handlers after it closes, whether or not the import threw.
                importingController.ShowProgressEvent -= ImportingController_ShowProgressEvent;
                importingController.AskMONFileFromLDM -= ImportingController_AskMONFileFromLDM;
                IncompleteDataController.GetInstance().AskUserDiverTypeId -= IncompleteDataController_AskUserDiverTypeId;
                m_labelFile.Text = string.Empty;
                // OnFormClosing accepts a close only once this button is enabled, so this must
                // also run after an error.
                m_buttonClose.Enabled = true;
                m_buttonClose.Focus();
                AcceptButton = m_buttonClose;
                CancelButton = m_buttonClose;
                Cursor = Cursors.Default;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing before the import has finished is not possible; afterwards the result
            // tells the main window whether to show the imported series.
            if (!m_buttonClose.Enabled)
            {
                e.Cancel = true;
                return;
            }
            DialogResult = m_lastDataSerie != -1 ? DialogResult.Yes : DialogResult.No;
            base.OnFormClosing(e);
        }

        private void ImportingController_ShowProgressEvent(int value, int max, string info)
        {
            // Math.Max keeps Maximum at 1 or more when max is 0, and Value is capped so it never
            // exceeds Maximum.
            m_progressBar.Maximum = Math.Max(max, 1);
            m_progressBar.Value = Math.Min(value, m_progressBar.Maximum);
            m_labelFile.Text = Path.GetFileName(info);
            // Repaints the label and bar during the blocking import. User input is also handled
            // here, but Close is still disabled.
            Application.DoEvents();
        }

        private void IncompleteDataController_AskUserDiverTypeId()
        {
            using (var ask = new FormAskForUser())
            {
                ask.ShowDialog(this);
            }
        }

        private void ImportingController_AskMONFileFromLDM(string fileName, out CompensationStatus compensationStatus)
        {
            DialogResult answer = MessageBox.Show(this, "Are the water pressures in this file compensated for the barometric pressure?\r\n\r\n" + fileName,
                ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            // Any answer but Yes, including the default No, marks the file Uncompensated.
            compensationStatus = answer == DialogResult.Yes ? CompensationStatus.Compensated : CompensationStatus.Uncompensated;
        }
    }
}
