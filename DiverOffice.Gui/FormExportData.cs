/*
 * Exports up to entriesPerLocation data series as soon as the form is shown: one
 * DataController.ExportDataSeries call for each row of the tree-node table, then
 * DataController.ExportReport turns all the results into a report shown in the text box. Progress
 * is shown by a label and by a bar that moves on after each series. Close stays disabled, and any
 * attempt to close is refused, until the finally block enables it again, whether the export
 * finished or an error was reported.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DiverOffice.BL;

namespace DiverOffice.Gui
{
    /// <summary>
    /// Exports data series in every file format selected for the project, showing the progress
    /// and then the export report. Each row of leftTreeNodes is {location, "start-end" or series
    /// name, data series ID}.
    /// </summary>
    public class FormExportData : Form
    {
        private readonly string[,] m_dataSeries;
        private readonly int m_count;
        private readonly ExportSettings m_exportSettings;
        private readonly ProgressBar m_progressBar;
        private readonly Label m_labelSeries;
        private readonly TextBox m_textBoxReport;
        private readonly Button m_buttonClose;

        public FormExportData(string[,] leftTreeNodes, int entriesPerLocation, int locationIteratorInTreeNodeText, ExportSettings exportSettings)
        {
            m_dataSeries = leftTreeNodes;
            // The count is capped at the table's row count, so a larger entriesPerLocation can't
            // index past the end; 10 entries with 4 rows exports 4 series.
            m_count = Math.Min(entriesPerLocation, leftTreeNodes.GetLength(0));
            m_exportSettings = exportSettings;

            Text = AppStrings.appStatusBarExporting;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(600, 400);

            m_labelSeries = new Label { Dock = DockStyle.Top, Height = 24, Padding = new Padding(6, 6, 6, 0), AutoEllipsis = true };
            m_progressBar = new ProgressBar { Dock = DockStyle.Top, Height = 20, Maximum = Math.Max(m_count, 1) };
            m_textBoxReport = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };
            m_buttonClose = new Button { Text = "Close", Enabled = false };
            m_buttonClose.Click += (sender, e) => Close();
            var panelBottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
            panelBottom.Controls.Add(m_buttonClose);
            Controls.Add(m_textBoxReport);
            Controls.Add(m_progressBar);
            Controls.Add(m_labelSeries);
            Controls.Add(panelBottom);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Cursor = Cursors.WaitCursor;
            try
            {
                DataController dataController = DataController.GetInstance();
                var results = new ArrayList();
                for (int i = 0; i < m_count; i++)
                {
                    m_labelSeries.Text = m_dataSeries[i, 0] + "  " + m_dataSeries[i, 1];
                    // DoEvents lets the new label text paint between blocking exports; a close
                    // attempt made meanwhile is cancelled by OnFormClosing.
                    Application.DoEvents();
                    // Column 2 holds the data series ID as text; a value that int.Parse rejects
                    // ends the loop in the general catch.
                    results.Add(dataController.ExportDataSeries(int.Parse(m_dataSeries[i, 2]), m_exportSettings));
                    m_progressBar.Value = i + 1;
                }
                // The report gets the whole table, the results in row order and the count, so
                // result i belongs to row i.
                string report = dataController.ExportReport(m_dataSeries, results, m_count);
                // Line endings are made CRLF throughout, because a multiline TextBox breaks lines
                // only on \r\n; both "a\nb" and "a\r\nb" become "a\r\nb".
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
                // After the loop or after an error, the label shows the export folder instead of
                // the last series.
                m_labelSeries.Text = m_exportSettings.ExportFolder;
                m_buttonClose.Enabled = true;
                m_buttonClose.Focus();
                AcceptButton = m_buttonClose;
                CancelButton = m_buttonClose;
                Cursor = Cursors.Default;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The export runs to its end before the form can close.
            e.Cancel = !m_buttonClose.Enabled;
            base.OnFormClosing(e);
        }
    }
}
