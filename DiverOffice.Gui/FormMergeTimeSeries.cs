/*
 * A progress dialog that merges time series, either for one named location or for every location
 * in the current project. Loading the form starts MergeAllTimeSeriesInProject, which builds the
 * list of location names, creates the cancellation source and awaits MergeLocationTimeSeries. That
 * method first asks the user, on the UI thread, about locations whose series mix compensation
 * types, then merges each location on a worker thread. Progress reports come back through
 * ReportMergingProgress. The Cancel button, the closing handler and the compensation check all
 * share one cancellation source, and the outcome reaches the caller as DialogResult OK, Cancel or
 * Abort.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DiverOffice.BL;

namespace DiverOffice.Gui
{
    public class FormMergeTimeSeries : Form
    {
        /// <summary>
        /// Lives only while a merge runs: it is created just before the merge starts and set back
        /// to null in the finally block.
        /// </summary>
        private CancellationTokenSource m_cancellationTokenSource;

        /// <summary>
        /// A null or empty value means every location of the current project is merged.
        /// </summary>
        private string m_location;
        private bool m_projectSettingAutomaticMerging;

        private IContainer components;
        private Label labelMessage;
        private ProgressBar progressBar;
        private Label labelStatus;
        private Button buttonCancel;

        public FormMergeTimeSeries(string location, bool projectSettingAutomaticMerging)
        {
            InitializeComponent();

            m_location = location;
            m_projectSettingAutomaticMerging = projectSettingAutomaticMerging;

            Cursor.Current = Cursors.WaitCursor;
        }

        public async Task MergeAllTimeSeriesInProject(bool projectSettingAutomaticMerging)
        {
            try
            {
                List<string> listOfLocationNames;

                if (string.IsNullOrEmpty(m_location))
                {
                    var locationController = LocationController.GetInstance();
                    var projectID = ProjectController.Instance.GetCurrentProjectID();

                    locationController.LoadLocationList(projectID);
                    listOfLocationNames = locationController.GetListOfLocationNames();
                }
                else
                {
                    listOfLocationNames = new List<string> { m_location };
                }

                // Progress captures the UI synchronization context here, so reports raised inside
                // Task.Run are handled by ReportMergingProgress on the UI thread.
                var progress = new Progress<TaskProgressReport>(ReportMergingProgress);
                // Must exist before MergeLocationTimeSeries runs, because
                // CheckCompensationStatusForAllDataSeries may call Cancel on it.
                m_cancellationTokenSource = new CancellationTokenSource();

                await MergeLocationTimeSeries(listOfLocationNames, progress, m_cancellationTokenSource.Token);

                DialogResult = DialogResult.OK;
            }
            catch (OperationCanceledException)
            {
                DialogResult = DialogResult.Cancel;
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.ToString(), ex);
                DialogResult = DialogResult.Abort;
            }
            finally
            {
                // Cleared before Close so that the FormClosing handler's null check skips
                // cancelling a finished run.
                m_cancellationTokenSource = null;
                Cursor = Cursors.Default;
                Close();
            }
        }

        private async Task MergeLocationTimeSeries(List<string> listOfLocationNames, IProgress<TaskProgressReport> progress, CancellationToken cancellationToken)
        {
            Cursor = Cursors.WaitCursor;
            labelStatus.Text = AppStrings.appPreparingMerge;
            progressBar.Value = 0;
            var locationsToBeMerged = CheckCompensationStatusForAllDataSeries(listOfLocationNames);
            // Locations with one series or none are ignored. With series counts 3, 1 and 2, the
            // sum is 3 + 2 = 5, minus 2 locations, giving 3.
            var totalDataSeries = locationsToBeMerged.Where(item => item.dataSeriesCount > 1).Sum(item => item.dataSeriesCount) - locationsToBeMerged.Count(item => item.dataSeriesCount > 1); // reset between locations, so minus one for each location that needs to be merged
            var dataSeriesDone = 0;
            labelStatus.Text = AppStrings.appMergingTimeSeries;
            var dataController = DataController.GetInstance();

            await Task.Run(() =>
            {
                foreach (var item in locationsToBeMerged.Where(item => item.dataSeriesCount > 1))
                {
                    // The token is not passed to the data controller, so cancellation is seen only
                    // between locations.
                    cancellationToken.ThrowIfCancellationRequested();

                    var location = LocationController.GetInstance().GetExistingLocation(item.locationName);
                    var overwrite = item.automaticallyMergeCompensationDataSeries;
                    // dataSeriesDone is shared by reference across all locations, so progress
                    // keeps counting toward totalDataSeries instead of restarting at each
                    // location.
                    dataController.MergeAndRemoveDuplicatedDataByLocation(location, overwrite, progress, totalDataSeries, ref dataSeriesDone);
                }
            }, cancellationToken);
        }

        /// <summary>
        /// Builds one entry per existing location. If all series share a compensation type, the
        /// entry gets overwrite false. If the types are mixed and the user answers Yes, it gets
        /// true. If the user answers No, the location is left out, unless the automatic-merging
        /// setting is on, in which case the whole run is cancelled and no further locations are
        /// asked about.
        /// </summary>
        private List<(string locationName, bool automaticallyMergeCompensationDataSeries, int dataSeriesCount)> CheckCompensationStatusForAllDataSeries(List<string> LocationNames)
        {
            var locationsToBeMerged = new List<(string locationName, bool automaticallyMergeCompensationDataSeries, int dataSeriesCount)>();

            foreach (var index in LocationNames)
            {
                var location = LocationController.GetInstance().GetExistingLocation(index);
                if (location is null)
                    continue;

                // The count is recorded even when it is 1 or less; such entries are filtered out
                // by the caller.
                var dataSeriesCount = DataController.GetInstance().CountDataSeriesForLocation(location.ID);

                if (DataController.GetInstance().IsCompensationTypeSameForAllDataSeries(location.ID))
                {
                    locationsToBeMerged.Add((index, false, dataSeriesCount));
                    continue;
                }

                if (MessageBox.Show(string.Format(AppStrings.msgRemoveCompensatedDataAfterMerge, location.Name), ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    locationsToBeMerged.Add((index, true, dataSeriesCount));
                }
                else
                {
                    if (m_projectSettingAutomaticMerging)
                    {
                        m_cancellationTokenSource.Cancel();
                        break;
                    }
                }
            }

            return locationsToBeMerged;
        }

        private void ReportMergingProgress(TaskProgressReport taskProgressReport)
        {
            // The lower bound of 1 keeps progressValue - 1 from going below zero on the line that
            // lowers the bar.
            var progressValue = Utility.Clamp(taskProgressReport.Percentage, 1, 100);

            // The progress bar animates very slowly. Because of this, it is some times hard to see that it is
            // actually working at all. Setting the Value and then lowering it by one will make the
            // progress bar look much snappier.
            progressBar.Value = progressValue;
            progressBar.Value = progressValue - 1;

            labelMessage.Text = taskProgressReport.Message;
        }

        #region Event handlers

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            m_cancellationTokenSource.Cancel();
        }

        /// <summary>
        /// The merge starts as soon as the form loads.
        /// </summary>
        private async void FormMergeTimeSeries_Load(object sender, EventArgs e)
        {
            await MergeAllTimeSeriesInProject(m_projectSettingAutomaticMerging);
            Close();
        }

        private void FormMergeTimeSeries_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Lets closing the window stop a merge still in progress; after the merge ends the
            // source is null and nothing is cancelled.
            m_cancellationTokenSource?.Cancel();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(FormMergeTimeSeries));
            labelMessage = new Label();
            progressBar = new ProgressBar();
            labelStatus = new Label();
            buttonCancel = new Button();
            SuspendLayout();
            // 
            // labelMessage
            // 
            resources.ApplyResources(labelMessage, "labelMessage");
            labelMessage.Name = "labelMessage";
            // 
            // progressBar
            // 
            resources.ApplyResources(progressBar, "progressBar");
            progressBar.Name = "progressBar";
            // 
            // labelStatus
            // 
            resources.ApplyResources(labelStatus, "labelStatus");
            labelStatus.Name = "labelStatus";
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = DialogResult.None;
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.Name = "buttonCancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += ButtonCancel_Click;
            // 
            // FormMergeTimeSeries
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(buttonCancel);
            Controls.Add(labelStatus);
            Controls.Add(labelMessage);
            Controls.Add(progressBar);
            MaximizeBox = false;
            Name = "FormMergeTimeSeries";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            FormClosing += FormMergeTimeSeries_FormClosing;
            Load += FormMergeTimeSeries_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
