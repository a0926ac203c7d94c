/*
 * Lets the user pick a weather station from radio buttons over a background image, choose a date
 * range and optionally an elevation, then downloads and stores barometric data through
 * KnmiWebservice. Each radio button's Name doubles as a Station enum name:
 * GetStationFromRadioButton parses it, and both FindSelectedStation and OnStationSelectedChanged
 * depend on that. OnImportButtonClick disables the controls, awaits ImportKnmiData, and then
 * either closes with DialogResult.OK, with DataSeriesId holding the id returned by the download,
 * or re-enables the controls so the user can retry.
 */
namespace DiverOffice.Gui
{
    using System;
    using System.Windows.Forms;

    using DiverOffice.BL;
    using DiverOffice.BL.KNMI;

    using NLog;

    /// <summary>
    /// The import knmi baro form.
    /// </summary>
    public partial class FormImportKNMIBaroData : Form
    {
        private static readonly NLog.Logger nLogger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Initializes a new instance of the <see cref="FormImportKNMIBaroData"/> class.
        /// </summary>
        public FormImportKNMIBaroData()
        {
            this.InitializeComponent();

            // The default range is the last three months up to now, and MaxDate keeps the end
            // picker from going past today.
            this.startDateTimePicker.Value = DateTime.Now.AddMonths(-3);
            this.endDateTimePicker.Value = DateTime.Now;
            this.endDateTimePicker.MaxDate = DateTime.Now;
            // The CheckedChanged handler is already attached by InitializeComponent, so this fills
            // the selected-station text box through OnStationSelectedChanged before the form is
            // shown.
            this.deBilt.Checked = true;

            this.decimalTextboxElevationToNap.DecimalValue = 0;

            this.statusStrip1.Visible = false;
            this.toolStripStatusLabel1.Text = AppStrings.appStatusBarDownloading;

            // The elevation panel is hidden only when a license exists and enables custom water
            // density; with a null License, the ?? false makes it visible.
            this.panelElevation.Visible = !(ApplicationController.License?.EnableCustomWaterDensity ?? false);
        }

        /// <summary>
        /// Finds the selected station.
        /// </summary>
        /// <returns>The <see cref="Station"/>.</returns>
        public Station? FindSelectedStation()
        {
            Station? selectedStation = null;
            // Returns the first checked radio button found, or null if none is checked; radio
            // buttons sharing one panel are mutually exclusive, so normally at most one qualifies.
            foreach (var child in this.stationsPanel.Controls)
            {
                if (child is RadioButton rb && rb.Checked)
                {
                    selectedStation = GetStationFromRadioButton(rb);
                    break;
                }
            }

            return selectedStation;
        }

        /// <summary>
        /// Gets the station from radio button.
        /// </summary>
        /// <param name="radioButton">The radio button.</param>
        /// <returns>the station.</returns>
        public static Station? GetStationFromRadioButton(RadioButton radioButton)
        {
            // The match is case-insensitive, so "deBilt" matches its member in any casing. A name
            // that matches no member makes Enum.Parse throw instead of returning null. IsDefined
            // only rejects values that Parse accepts but that name no member, such as a numeric
            // string.
            var station = (Station)Enum.Parse(typeof(Station), radioButton.Name, true);

            return Enum.IsDefined(typeof(Station), station) == false ? (Station?)null : station;
        }

        /// <summary>
        /// Validates the import settings.
        /// </summary>
        /// <param name="selectedStation">The selected station.</param>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        /// <returns>True if valid.</returns>
        private static bool ValidateImportSettings(Station? selectedStation, DateTime startDate, DateTime endDate)
        {
            // Checks run in order, station first and then dates; the first failure shows a single
            // warning and stops.
            if (!selectedStation.HasValue)
            {
                MessageBox.Show(AppStrings.msgKnmiImportNoStationSelected, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Equal start and end dates pass, so a one-day range is allowed.
            if (endDate < startDate)
            {
                MessageBox.Show(AppStrings.msgKnmiImportStartDateMustBeBeforeEndDate, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        #region Event handlers

        /// <summary>
        /// Buttons the cancel click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Enables the gui.
        /// </summary>
        /// <param name="guiEnabled">If set to <c>true</c> [gui enabled].</param>
        private void EnableGui(bool guiEnabled)
        {
            this.importButton.Enabled = guiEnabled;
            this.buttonCancel.Enabled = guiEnabled;
            this.endDateTimePicker.Enabled = guiEnabled;
            this.startDateTimePicker.Enabled = guiEnabled;
            this.decimalTextboxElevationToNap.Enabled = guiEnabled;

            this.EnableRadioButtons(guiEnabled);

            // The status strip, whose text says it is downloading, is visible exactly while the
            // other controls are disabled.
            this.statusStrip1.Visible = !guiEnabled;
        }

        /// <summary>
        /// Enables the radio buttons.
        /// </summary>
        /// <param name="enabled">If set to <c>true</c> [enabled].</param>
        private void EnableRadioButtons(bool enabled)
        {
            foreach (Control child in this.stationsPanel.Controls)
            {
                if (child is RadioButton rb)
                {
                    rb.Enabled = enabled;
                }
            }
        }

        /// <summary>
        /// Starts the import of the KNMI data.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> ImportKnmiData()
        {
            // Date drops the time of day, so validation and the download work in whole calendar
            // days.
            var startDate = this.startDateTimePicker.Value.Date;
            var endDate = this.endDateTimePicker.Value.Date;
            // A cleared elevation box yields null, which is sent as 0.
            var elevationToNap = (decimal)(this.decimalTextboxElevationToNap.DecimalValue ?? 0);

            var selectedStation = this.FindSelectedStation();
            if (!ValidateImportSettings(selectedStation, startDate, endDate))
            {
                return false;
            }

            try
            {
                // Item1 is the outcome, Item2 the data series id and Item3 the HTTP response.
                // DataSeriesId is stored before the outcome checks, so it is set on the failure
                // paths as well.
                var result = await KnmiWebservice.GetAndSaveKnmiData(selectedStation.Value, startDate, endDate, elevationToNap);
                this.DataSeriesId = result.Item2;

                nLogger.Info($"KNMI Download status code: {result.Item3.ReasonPhrase}; Message: {result.Item3.RequestMessage} ");

                if (result.Item1 == KnmiDownloadResult.WebserviceUnReachable)
                {
                    MessageBox.Show($"{AppStrings.msgKnmiImportUnablToConnectToWebservice}\r\n{result.Item3.ReasonPhrase} ({result.Item3.StatusCode})", ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                if (result.Item1 == KnmiDownloadResult.NoDataImported)
                {
                    MessageBox.Show(string.Format(AppStrings.msgKnmiImportNoDataImported, selectedStation), ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                // Exceptions are only logged: the user gets no message, and the caller re-enables
                // the form.
                nLogger.Error(e, "KNMI import");
                return false;
            }
        }

        /// <summary>
        /// Called when [import button click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private async void OnImportButtonClick(object sender, EventArgs e)
        {
            // The wait cursor is reset at the end on both paths, including after Close on success.
            this.UseWaitCursor = true;

            this.EnableGui(false);

            // importeren
            var importSuccess = await this.ImportKnmiData();
            if (importSuccess)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                this.EnableGui(true);
            }

            this.UseWaitCursor = false;
        }

        /// <summary>
        /// Called when [station selected changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnStationSelectedChanged(object sender, EventArgs e)
        {
            if (!(sender is RadioButton rb))
            {
                return;
            }

            // CheckedChanged fires for the button being cleared as well as the one being checked;
            // ignoring cleared buttons leaves the text box showing only the new station.
            if (!rb.Checked)
            {
                return;
            }

            var selectedStation = GetStationFromRadioButton(rb);
            // Only a control name that Parse accepts but that names no member reaches this branch;
            // a name with no member at all throws earlier, inside GetStationFromRadioButton.
            if (!selectedStation.HasValue)
            {
                throw new Exception($"The weather station '{rb.Name}' is undefined.");
            }

            this.selectedStation.Text = selectedStation.Value.GetDisplayName();
        }
        #endregion
    }
}
