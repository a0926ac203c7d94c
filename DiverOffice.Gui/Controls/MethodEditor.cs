/*
 * Edits the steps of a sampling method in a grid with one row per step: step number, sample count,
 * interval multiple, and a read-only interval text. LoadClusters binds the cluster collection,
 * base rate and unit, fills the rows while the loading flag is set, and reports the total. Until
 * that binding, cell edits are not written anywhere. After it, edited cells are range-checked in
 * CellValidating and then written straight into the bound clusters in CellValueChanged. Sample
 * edits raise SummaryOfSamplesChanged with the new total, and interval edits refresh the interval
 * text.
 */
using System.Windows.Forms;
using DiverOffice.BL;

namespace DiverOffice.Gui.Controls
{
    /// <summary>
    /// Represents the method editor event handler
    /// </summary>
    public delegate void MethodEditorEventHandler(object sender, MethodEditorEventArgs e);
}

namespace DiverOffice.Gui.Controls
{
    /// <summary>
    /// The sum of the samples of all steps of a sampling method.
    /// </summary>
    public class MethodEditorEventArgs : System.EventArgs
    {
        public MethodEditorEventArgs(int summaryOfSamples)
        {
            SummaryOfSamples = summaryOfSamples;
        }

        public int SummaryOfSamples { get; private set; }
    }

    /// <summary>
    /// Edits the steps (clusters) of a pump-test sampling method: per step the number of samples
    /// and the interval as a multiple of the base sample rate. Edits are written into the cluster
    /// collection at once, and SummaryOfSamplesChanged reports the new total of samples.
    /// </summary>
    public class MethodEditor : UserControl
    {
        /// <summary>
        /// These indexes must match the order of columns added in the constructor. The step column
        /// and the interval text column are referred to by the literal indexes 0 and 3.
        /// </summary>
        private const int COLUMN_SAMPLES = 1;
        private const int COLUMN_INTERVALS = 2;
        private readonly DataGridView m_grid;
        private SamplingMethodClusterCollection m_clusters;
        private double m_baseRate;
        private string m_unit = string.Empty;
        /// <summary>
        /// Set while rows are filled from code, so that CellValueChanged does not write those
        /// values back into the clusters.
        /// </summary>
        private bool m_loading;

        public event MethodEditorEventHandler SummaryOfSamplesChanged;

        public MethodEditor()
        {
            m_grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                SelectionMode = DataGridViewSelectionMode.CellSelect
            };
            m_grid.Columns.Add("step", "Step");
            m_grid.Columns.Add("samples", "Samples");
            m_grid.Columns.Add("intervals", "Intervals");
            m_grid.Columns.Add("interval", "Interval");
            m_grid.Columns[0].ReadOnly = true;
            m_grid.Columns[3].ReadOnly = true;
            m_grid.CellValidating += Grid_CellValidating;
            m_grid.CellValueChanged += Grid_CellValueChanged;
            Controls.Add(m_grid);
        }

        /// <summary>
        /// The number of steps shown.
        /// </summary>
        public int NumberOfRows
        {
            get { return m_grid.Rows.Count; }
            set
            {
                // New rows start with zero samples and zero intervals and an empty interval text.
                // Any clusters already bound are not touched.
                m_loading = true;
                m_grid.Rows.Clear();
                for (int i = 0; i < value; i++)
                {
                    m_grid.Rows.Add(i + 1, 0, 0, string.Empty);
                }
                m_loading = false;
            }
        }

        public void LoadClusters(SamplingMethodClusterCollection clusters, double baseRate, string unit)
        {
            m_clusters = clusters;
            m_baseRate = baseRate;
            m_unit = unit;
            // The NumberOfRows setter clears the loading flag when it returns, so the flag is set
            // again before the cells are filled.
            NumberOfRows = clusters.Count;
            m_loading = true;
            for (int i = 0; i < clusters.Count; i++)
            {
                m_grid.Rows[i].Cells[COLUMN_SAMPLES].Value = clusters[i].NumberOfSamples;
                m_grid.Rows[i].Cells[COLUMN_INTERVALS].Value = clusters[i].NumberOfIntervals;
                ShowInterval(i);
            }
            m_loading = false;
            OnSummaryOfSamplesChanged();
        }

        private void ShowInterval(int row)
        {
            int intervals = m_clusters[row].NumberOfIntervals;
            // For example, 3 intervals at a base rate of 0.5 with unit "s" show "1.5 s". Zero
            // intervals show empty text.
            m_grid.Rows[row].Cells[3].Value = intervals == 0 ? string.Empty : (intervals * m_baseRate).ToString() + " " + m_unit;
        }

        private void Grid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex != COLUMN_SAMPLES && e.ColumnIndex != COLUMN_INTERVALS)
            {
                return;
            }
            int value;
            // Interval counts are capped at 255; sample counts are capped at the collection's
            // maximum.
            int maximum = e.ColumnIndex == COLUMN_SAMPLES ? SamplingMethodClusterCollection.MaximumNumberOfSamples : 255;
            // Input such as "abc" or "-2" fails. Setting Cancel keeps the user in the cell, and
            // the row shows the error text until a valid number is entered.
            if (!int.TryParse(e.FormattedValue.ToString(), out value) || value < 0 || value > maximum)
            {
                m_grid.Rows[e.RowIndex].ErrorText = string.Format("Enter a whole number from 0 to {0}.", maximum);
                e.Cancel = true;
            }
            else
            {
                m_grid.Rows[e.RowIndex].ErrorText = string.Empty;
            }
        }

        private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Skips cells filled during loading, edits made before any clusters are bound, and
            // rows outside the collection.
            if (m_loading || m_clusters == null || e.RowIndex < 0 || e.RowIndex >= m_clusters.Count)
            {
                return;
            }
            int value = System.Convert.ToInt32(m_grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            if (e.ColumnIndex == COLUMN_SAMPLES)
            {
                m_clusters[e.RowIndex].NumberOfSamples = value;
                // The total depends only on sample counts, so an interval edit just refreshes that
                // row's interval text.
                OnSummaryOfSamplesChanged();
            }
            else if (e.ColumnIndex == COLUMN_INTERVALS)
            {
                m_clusters[e.RowIndex].NumberOfIntervals = value;
                ShowInterval(e.RowIndex);
            }
        }

        private void OnSummaryOfSamplesChanged()
        {
            // For example, steps with 10, 5 and 0 samples report 15.
            int summary = 0;
            for (int i = 0; i < m_clusters.Count; i++)
            {
                summary += m_clusters[i].NumberOfSamples;
            }
            SummaryOfSamplesChanged?.Invoke(this, new MethodEditorEventArgs(summary));
        }
    }
}
