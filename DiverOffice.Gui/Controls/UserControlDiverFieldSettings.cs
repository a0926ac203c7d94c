using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DiverOffice.BL;

namespace DiverOffice.Gui.Controls
{
    public partial class UserControlDiverFieldSettings : UserControl
    {
        public static event EventHandler<DiverFieldSequenceNumberChangedEventArgs> SequenceNumberChanged;

        /// <summary>
        /// GetInstance is called on every access of this property.
        /// </summary>
        private LocationController m_locationController => LocationController.GetInstance();
        private SamplingMethodController m_samplingMethodController;

        int m_locationId;
        bool m_shouldSave;
        bool m_fieldSequenceNumberChanged = false;
        int? m_originalFieldSequenceNumber;

        private const string DATACOLUMNTYPEID = "type_id";
        private const string DATACOLUMNCOMMANDSTRING = "command_string";

        private IContainer components;

        private Panel panelFastInterval;
        private ComboBox comboBoxFastSampleRateUnit;
        private NumericTextBox textBoxFastSampleRateValue;
        private Label labelFastInterval;
        private ComboBox comboBoxSampleRateUnit;
        private ComboBox comboBoxSampleMethod;
        private NumericTextBox textBoxSampleRateValue;
        private Label labelSampleRate;
        private Label labelSampleMethod;
        private Label labelDiverFieldSettings;
        private Label labelRecordInterval;
        private Label labelMaxDiffManualDiver;
        private DecimalTextBox decimalTextBoxDifferenceManualDiver;

        private GroupBox groupBoxDiverSettings;
        private GroupBox groupBoxValidationLimits;
        private Label labelDifferenceManualDiverUnit;
        private GroupBox groupBoxNotes;
        private Label labelInstructions;
        private TextBox textBoxInstructions;
        private DecimalTextBox decimalTextBoxDifferenceDiverProjectTime;
        private Label labelMaxDiffDiverProjectTime;
        private Label labelNotes;
        private TextBox textBoxNotes;
        private GroupBox groupBoxActions;
        private ComboBox comboBoxActions;
        private Label labelSequenceNo;
        private NumericTextBox numericTextBoxSequenceNo;
        private Label labelActions;
        private Label labelUnitDifferenceDiverProjectTime;
        private Button buttonApplySequenceNumber;
        private Label labelnumberOfCharactersUsed;


        public UserControlDiverFieldSettings()
        {
            InitializeComponent();

            // Load the list of valid options for logger method.
            this.m_samplingMethodController = SamplingMethodController.GetInstance();
            this.comboBoxSampleMethod.DataSource = this.m_samplingMethodController.LoadMethodList(MethodListCategory.LS501);
            this.comboBoxSampleMethod.Refresh();
            this.comboBoxSampleMethod.DisplayMember = "gui_name";
            this.comboBoxSampleMethod.ValueMember = "short_name";

            // Set label text for Field action based on current language.
            this.comboBoxActions.DataSource = new Location().DiverFieldActionItems;
            this.comboBoxActions.Refresh();
            this.comboBoxActions.DisplayMember = "gui_name";
            this.comboBoxActions.ValueMember = "short_name";

            // Zero is excluded, so 0.000001 is the smallest accepted limit. Sequence numbers start
            // at 1.
            this.decimalTextBoxDifferenceDiverProjectTime.Minimum = (decimal)0.000001;
            this.decimalTextBoxDifferenceManualDiver.Minimum = (decimal)0.000001;
            this.numericTextBoxSequenceNo.Minimum = (decimal)1;
        }

        public void PopulateDataWithDiverFieldSettings(int locationId)
        {
            // This flag is a second guard for the save methods, which can still be reached during
            // population through handlers that are never detached.
            this.m_shouldSave = false;
            this.m_locationId = locationId;
            this.m_fieldSequenceNumberChanged = false;
            // Apply stays disabled until the sequence number differs from the stored one.
            this.buttonApplySequenceNumber.Enabled = false;

            // Fill the controls without triggering saves.
            this.DisableEvents();
            this.PopulateDiverFieldSettings(this.GetLocationDiverFieldSettings(this.m_locationId));
            this.EnableEvents();

            this.m_shouldSave = true;
        }
        
        public void PopulateDiverFieldSettings(Location diverFieldSettings)
        {
            try
            {
                ApplicationUnitController appUnitController = ApplicationUnitController.GetInstance();
                // Clean the controls.
                this.CleanControl();

                // Set label for units.
                this.labelDifferenceManualDiverUnit.Text = appUnitController.CurrentApplicationUnits.LengthUnit.GuiName;

                // Reset text values.
                this.decimalTextBoxDifferenceManualDiver.Clear();
                if (diverFieldSettings.DiverFieldMaxManualMeasurementAndDiverDifference != null)
                {
                    // The value is rounded to 4 decimals for display, for example 0.123456 is
                    // shown as 0.1235.
                    this.decimalTextBoxDifferenceManualDiver.DecimalValue = Math.Round(diverFieldSettings.DiverFieldMaxManualMeasurementAndDiverDifference.Value, 4);
                }

                if (diverFieldSettings.DiverFieldMaxProjectTimeAndDiverTimeDifference.HasValue)
                {
                    this.decimalTextBoxDifferenceDiverProjectTime.DecimalValue = Math.Round(diverFieldSettings.DiverFieldMaxProjectTimeAndDiverTimeDifference.Value, 4);
                }

                // The baseline is stored before the box is filled, so the Apply check compares
                // against the loaded number.
                m_originalFieldSequenceNumber = diverFieldSettings.DiverFieldSequenceNumber;
                this.numericTextBoxSequenceNo.NumericValue = diverFieldSettings.DiverFieldSequenceNumber;

                if (String.IsNullOrEmpty(diverFieldSettings.DiverFieldActionDiver))
                {
                    // An empty stored action selects the first list entry, which is then written
                    // back the next time the action changes.
                    this.comboBoxActions.SelectedIndex = 0;
                }
                else
                {
                    this.comboBoxActions.SelectedValue = diverFieldSettings.DiverFieldActionDiver;
                }

                this.textBoxInstructions.Text = diverFieldSettings.DiverFieldInstructions;
                // The counter has to be set here because TextChanged is detached while the
                // controls are filled.
                this.labelnumberOfCharactersUsed.Text = string.Format(AppStrings.appDiverFieldInstructionsNumberOfCharacters, this.textBoxInstructions.TextLength);

                // Sample method settings
                this.InitSampleMethod(diverFieldSettings);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowBLCustomError(ex.Message, ex);
            }
        }

		#region Methods - private
        private void CleanControl()
        {
            this.textBoxInstructions.Text = "";
            this.textBoxNotes.Text = "";
            this.decimalTextBoxDifferenceManualDiver.DecimalValue = null;
            this.decimalTextBoxDifferenceDiverProjectTime.DecimalValue = null;
            this.numericTextBoxSequenceNo.NumericValue = null;
            this.comboBoxActions.SelectedIndex = 0;

            // Sample method.
            this.comboBoxSampleRateUnit.SelectedIndex = -1;
            this.comboBoxFastSampleRateUnit.SelectedIndex = -1;
            this.comboBoxSampleMethod.SelectedIndex = -1;
            this.comboBoxSampleMethod.SelectedText = "";
            this.textBoxSampleRateValue.NumericValue = null;
            this.textBoxFastSampleRateValue.NumericValue = null;
            this.panelFastInterval.Visible = false;
            this.labelSampleRate.Visible = false;
        }

        private void InitSampleMethod(Location diverFieldSettings)
        {
            // Sample method
            if (string.IsNullOrEmpty(diverFieldSettings.DiverFieldSampleMethod))
            {
                // An empty stored method selects the first method in the list.
                this.comboBoxSampleMethod.SelectedIndex = 0;
            }
            else
            {
                this.comboBoxSampleMethod.SelectedValue = diverFieldSettings.DiverFieldSampleMethod;
            }

            // Sample rate
            LoggerSampleRateUnit unit = LoggerSampleRateUnit.Second;
            // With no stored rate, the box stays empty and the unit falls back to Second.
            string value = string.Empty;
            if (!string.IsNullOrEmpty(diverFieldSettings.DiverFieldSampleRate))
            {
                // unit and value are filled through ref parameters, so the defaults above stay
                // only when the stored rate is empty.
                SamplingMethod.GetUnitAndValueFromSampleRate(diverFieldSettings.DiverFieldSampleRate, ref unit, ref value);
            }

            this.textBoxSampleRateValue.NumericValue = value;
            // The combo items must be in the same order as LoggerSampleRateUnit, because the index
            // is cast to and from the enum here and when saving.
            this.comboBoxSampleRateUnit.SelectedIndex = (int)unit;
        }

        private void SaveDiverFieldSettings()
        {
            if (!this.m_shouldSave)
            {
                return;
            }
            string diverManualCellTemp = string.Empty;
            if (this.decimalTextBoxDifferenceManualDiver.DecimalValue != null)
            {
                diverManualCellTemp = this.decimalTextBoxDifferenceManualDiver.DecimalValue.ToString();
            }
			try
			{
                if (this.m_locationController.ValidateDiverFieldData(diverManualCellTemp))
                {
                    ApplicationUnit appUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthUnit;
                    // The location is read again and only the edited fields are overwritten, so
                    // all other fields keep their stored values when it is modified.
                    Location l = GetLocationDiverFieldSettings(m_locationId);

                    l.ID = this.m_locationId;
                    l.DiverFieldSampleMethod = this.comboBoxSampleMethod.SelectedValue?.ToString();

                    // Generate sample rate command string
                    if (!textBoxSampleRateValue.Text.Trim().Equals(string.Empty))
                    {
                        l.DiverFieldSampleRate = SamplingMethod.GenerateSampleRateCommandString(this.textBoxSampleRateValue.Text, (LoggerSampleRateUnit)this.comboBoxSampleRateUnit.SelectedIndex);
                    }
                    else
                    {
                        l.DiverFieldSampleRate = string.Empty;
                    }

                    // Diver field parameters.
                    if (!diverManualCellTemp.Trim().Equals(string.Empty))
                    {
                        double tempvalue = Convert.ToDouble(diverManualCellTemp);
                        string valueUnit = appUnit.ExportName;
                        if (l.DiverFieldMaxManualMeasurementAndDiverDifference == null)
                        {
                            l.DiverFieldMaxManualMeasurementAndDiverDifference = new ValueUnit(tempvalue, valueUnit);
                        }
                        else
                        {
                            // An existing value keeps the unit object read back with it, and only
                            // the number is replaced.
                            l.DiverFieldMaxManualMeasurementAndDiverDifference.Value = tempvalue;
                        }
                    }
                    else
                    {
                        l.DiverFieldMaxManualMeasurementAndDiverDifference = null;
                    }

                    if (this.decimalTextBoxDifferenceDiverProjectTime.DecimalValue != null)
                    {
                        l.DiverFieldMaxProjectTimeAndDiverTimeDifference = Convert.ToDouble(this.decimalTextBoxDifferenceDiverProjectTime.DecimalValue);
                    }
                    else
                    {
                        l.DiverFieldMaxProjectTimeAndDiverTimeDifference = null;
                    }
                    // l keeps its stored sequence number: a new one is stored only through Apply,
                    // which also shifts the numbers of the other locations.

                    this.m_locationController.ModifyDiverFieldSettingsLocation(l);
                }
                else
                {
					// When validation fails, nothing is written and the stored settings stay
					// unchanged.
					MessageBox.Show(AppStrings.appMsgLocationSettingInformationError, ResourceManagerWrapper.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				}
			}
			catch (DataBLException ex)
			{
                ResourceManagerWrapper.ShowDBError(ex.Message, ex);
            }
			catch (Exception ex)
			{
                ResourceManagerWrapper.ShowCommonError(ex.ToString(), ex);
            }
        }

        private void UpdateDiverFieldAction()
        {
            if (!this.m_shouldSave)
            {
                return;
            }
            try
            {
                string actionDiverCell = this.comboBoxActions.SelectedValue.ToString();
                m_locationController.ModifyDiverFieldAction(actionDiverCell, m_locationId);
            }
            catch (DataBLException ex)
            {
                ResourceManagerWrapper.ShowDBError(ex.Message, ex);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.ToString(), ex);
            }
        }

        private void SaveDiverFieldSequenceNumber()
        {
            if (!m_fieldSequenceNumberChanged)
            {
                return;
            }

            DataTable locationsSequenceNumbers = new DataTable();
            // The table is filled with the sequence numbers of all locations in the current
            // project, and the whole table is written back at once.
            int currentProjectID = ProjectController.Instance.GetCurrentProjectID();

            m_locationController.GetListOfLocationSequenceNumbers(currentProjectID, locationsSequenceNumbers);
            if (this.numericTextBoxSequenceNo.NumericValue == null)
            {
                // Clearing the box removes this location's number only; the numbers of the other
                // locations stay as they are. As above, the location must be in the table or [0]
                // throws.
                var seqRow = locationsSequenceNumbers.Select("location_id ='" + m_locationId + "'");
                seqRow[0]["field_sequence_number"] = DBNull.Value;
            }
            else
            {
                int chosenSequenceNumber = Convert.ToInt32(this.numericTextBoxSequenceNo.NumericValue);

                // Do a loop to see if sequence number exist
                UpdateSequenceNumbers(chosenSequenceNumber, locationsSequenceNumbers, m_locationId);
                // The saved number becomes the new baseline, so later edits are compared against
                // it rather than against the number loaded at populate time.
                m_originalFieldSequenceNumber = chosenSequenceNumber;
            }

            m_locationController.UpdateDiverFieldSequenceNumber(locationsSequenceNumbers);
            m_fieldSequenceNumberChanged = false;

            // Raise event to inform parent that the sequence number has been saved/changed.
            var e = new DiverFieldSequenceNumberChangedEventArgs(m_locationId);
            // The event is static, so subscribers get it from every instance of this control and
            // must tell them apart by sender or location id.
            SequenceNumberChanged?.Invoke(this, e);
        }

        private void UpdateSequenceNumbers(int newSeqNo, DataTable locationsSequenceNumbers, int locationId)
        {
            // Rows holding newSeqNo are looked up before the current row takes that number, so the
            // current row is not among them. Each shifted location takes the next number, which
            // can push out another one in turn. With A=1, B=2, C=3, giving D the number 2 leaves
            // D=2, B=3, C=4. Only the first row found with a number is shifted.
            var locWithNewSN = locationsSequenceNumbers.Select("field_sequence_number ='" + newSeqNo + "'");

            // Save sqn to the loc
            DataRow currentRow = locationsSequenceNumbers.Select("location_id ='" + locationId + "'")[0];
            currentRow["field_sequence_number"] = newSeqNo;

            // Shift sqn of the other loc that had this sqn
            if (locWithNewSN.Length > 0)
            {
                // Recursion stops at the first number no other row holds, so its depth grows with
                // the run of consecutive numbers after newSeqNo.
                UpdateSequenceNumbers(newSeqNo + 1, locationsSequenceNumbers, Convert.ToInt32(locWithNewSN[0]["location_id"]));
            }
        }

        private void SaveFieldInstructions()
        {
            if (!this.m_shouldSave)
            {
                return;
            }

            try 
            {
                m_locationController.ModifyDiverFieldInstructions(textBoxInstructions.Text, m_locationId);
            }
            catch (DataBLException ex)
            {
                ResourceManagerWrapper.ShowDBError(ex.Message, ex);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.ToString(), ex);
            }
        }

        /// <summary>
		/// Return diver field settings for a specific location.
		/// </summary>
		/// <param name="locationID">DB key for location</param>
		/// <returns>Location object.</returns>
		private Location GetLocationDiverFieldSettings(int locationID)
        {
            // Read base values on the selected location
            Location tempLocation = m_locationController.GetLocation(locationID);

            // Convert to current application units from default database units
            if (tempLocation.DiverFieldMaxManualMeasurementAndDiverDifference != null)
            {
                // Only this value is converted to application units; the other fields are returned
                // as read.
                tempLocation.DiverFieldMaxManualMeasurementAndDiverDifference = UnitConvertWrapper.ConvertValueUnitToApplicationUnit(tempLocation.DiverFieldMaxManualMeasurementAndDiverDifference, ParameterType.Pressure);
            }

            return tempLocation;
        }

        private void EnableEvents()
        {
            this.decimalTextBoxDifferenceManualDiver.DecimalValueChanged += new EventHandler(this.DecimalTextBoxDifferenceManualDiver_DecimalValueChanged);
            this.decimalTextBoxDifferenceDiverProjectTime.DecimalValueChanged += new EventHandler(this.DecimalTextBoxDifferenceDiverProjectTime_DecimalValueChanged);
            this.textBoxInstructions.TextChanged += new EventHandler(this.TextBoxInstructions_TextChanged);
            this.numericTextBoxSequenceNo.NumericValueChanged += new EventHandler(this.NumericTextBoxSequenceNo_NumericValueChanged);
            this.comboBoxActions.SelectedIndexChanged += new EventHandler(this.ComboBoxActions_SelectedIndexChanged);

            // Sample Method.
            this.textBoxSampleRateValue.NumericValueChanged += new EventHandler(this.TextBoxSampleRateValue_NumericValueChanged);
            this.comboBoxSampleRateUnit.SelectedIndexChanged += new EventHandler(this.ComboBoxSampleRateUnit_SelectedIndexChanged);
        }

        private void DisableEvents()
        {
            this.decimalTextBoxDifferenceManualDiver.DecimalValueChanged -= new EventHandler(this.DecimalTextBoxDifferenceManualDiver_DecimalValueChanged);
            this.decimalTextBoxDifferenceDiverProjectTime.DecimalValueChanged -= new EventHandler(this.DecimalTextBoxDifferenceDiverProjectTime_DecimalValueChanged);
            this.textBoxInstructions.TextChanged -= new EventHandler(this.TextBoxInstructions_TextChanged);
            this.numericTextBoxSequenceNo.NumericValueChanged -= new EventHandler(this.NumericTextBoxSequenceNo_NumericValueChanged);
            this.comboBoxActions.SelectedIndexChanged -= new EventHandler(this.ComboBoxActions_SelectedIndexChanged);
            this.textBoxSampleRateValue.NumericValueChanged -= new EventHandler(this.TextBoxSampleRateValue_NumericValueChanged);
            this.comboBoxSampleRateUnit.SelectedIndexChanged -= new EventHandler(this.ComboBoxSampleRateUnit_SelectedIndexChanged);
        }
        #endregion

        #region Eventhandling - private
        private void DecimalTextBoxDifferenceManualDiver_DecimalValueChanged(object sender, EventArgs e)
        {
            SaveDiverFieldSettings();
        }
        private void DecimalTextBoxDifferenceDiverProjectTime_DecimalValueChanged(object sender, EventArgs e)
        {
            SaveDiverFieldSettings();
        }
        private void ComboBoxActions_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateDiverFieldAction();
        }
        private void TextBoxSampleRateValue_NumericValueChanged(object sender, EventArgs e)
        {
            this.SaveDiverFieldSettings();
        }

        private void ComboBoxSampleRateUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SaveDiverFieldSettings();
        }

        private void TextBoxInstructions_TextChanged(object sender, EventArgs e)
        {
            this.labelnumberOfCharactersUsed.Text = string.Format(AppStrings.appDiverFieldInstructionsNumberOfCharacters, this.textBoxInstructions.TextLength);
            SaveFieldInstructions();
        }
        private void ButtonApplySequenceNumber_Click(object sender, EventArgs e)
        {
            SaveDiverFieldSequenceNumber();
            this.buttonApplySequenceNumber.Enabled = false;
        }

        private void NumericTextBoxSequenceNo_NumericValueChanged(object sender, EventArgs e)
        {
            // The lifted comparison treats two nulls as equal, so an empty box on a location
            // without a number counts as unchanged. Typing the stored number back disables Apply
            // again.
            m_fieldSequenceNumberChanged = (decimal?)this.numericTextBoxSequenceNo?.NumericValue != m_originalFieldSequenceNumber;
            buttonApplySequenceNumber.Enabled = m_fieldSequenceNumberChanged;
        }

        private void UserControlDiverFieldSettings_Leave(object sender, EventArgs e)
        {
            if (m_fieldSequenceNumberChanged)
            {
                // Yes saves the number, including the shift of other locations. The flag is
                // cleared on either answer, so the question is asked once per change.
                DialogResult result = MessageBox.Show(AppStrings.appMsgSequenceNumberWasNotSaved, ResourceManagerWrapper.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    SaveDiverFieldSequenceNumber();
                }

                m_fieldSequenceNumberChanged = false;
            }
        }
		#endregion

		#region Methods inherited from UserControl
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion Methods inherited from UserControl
    }
}
