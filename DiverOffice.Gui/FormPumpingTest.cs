/*
 * Lets the user browse, create, edit and delete user-defined sampling methods through the shared
 * SamplingMethodController, whose TempMethod is the single working copy every handler reads and
 * writes. Choosing an item in the list loads that method into TempMethod, then into the controls,
 * and finally writes the base sample rate back and reloads the step editor. Edits in the name,
 * description and rate fields go straight into TempMethod, and Save validates it before
 * persisting. SetControlStatus switches between browse mode and edit mode. Closing the form offers
 * to save when TempMethod is modified.
 */
using System;
using System.Windows.Forms;
using DiverOffice.BL;
using DiverOffice.Gui.Controls;

namespace DiverOffice.Gui
{
    public partial class FormPumpingTest : Form
    {
        #region DataMembers

        /// <summary>
        /// Obtained once through GetInstance, so this form works on the same TempMethod the
        /// controller tracks for modification checks.
        /// </summary>
        private readonly SamplingMethodController m_samplingMethodController;
        /// <summary>
        /// ShortName of the last saved method, used to reselect it after the list is rebound; it
        /// starts empty and only SaveMethod changes it.
        /// </summary>
        private string m_selectedMethod;

        #endregion

        #region Constructors

        public FormPumpingTest()
        {
            // Must run first so methodEditorSteps exists before the event subscription below.
            InitializeComponent();
            m_samplingMethodController = SamplingMethodController.GetInstance();
            // Keeps the samples-left label in step with the totals the step editor reports,
            // including while it loads clusters.
            methodEditorSteps.SummaryOfSamplesChanged += MethodEditorSteps_SummaryOfSamplesChanged;
            m_selectedMethod = string.Empty;
        }

        #endregion

        #region Event Handlers

        #region FormPumpingTest

        /// <summary>
        /// Fills the list first; with no user methods there is no selection to load, so an empty
        /// TempMethod is loaded and shown explicitly.
        /// </summary>
        private void FormMethodInfo_Load(object sender, EventArgs e)
        {
            // Set tooltips
            CreateToolTip(buttonAdd, AppStrings.appSampleMethodToolTipAdd);
            CreateToolTip(buttonEdit, AppStrings.appSampleMethodToolTipEdit);
            CreateToolTip(buttonDelete, AppStrings.appSampleMethodToolTipDelete);

            UpdateComboboxSampleMethodList();
            if (comboBoxPumpTestList.Items.Count == 0)
            {
                LoadCurrentSampleMethod();
            }
            // The form always opens in browse mode with the fields locked.
            SetControlStatus(UserAction.FormLoad);
        }

        private void FormMethodInfo_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only unsaved changes prompt. Yes saves and keeps the form open if validation fails
            // or saving throws; Cancel keeps it open; No closes without saving.
            if (m_samplingMethodController.IsTempMethodModified())
            {
                var ret = MessageBox.Show(AppStrings.appMsgUnsavedSamplingMethod, ResourceManagerWrapper.MessageBoxTitle,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                if (ret == DialogResult.Yes)
                {

                    try
                    {
                        // SaveMethod has already shown its own message when it returns false.
                        e.Cancel = !SaveMethod();
                    }
                    catch (Exception ex)
                    {
                        ResourceManagerWrapper.ShowCommonError(ex.ToString(), ex);
                        e.Cancel = true;
                    }
                }
                if (ret == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        private void CreateToolTip(Control control, string tip)
        {
            // A fresh ToolTip per control. Delays are in milliseconds: it appears after 500 ms and
            // stays for 5 s, and ShowAlways shows it even when the form is inactive.
            var controltip = new ToolTip
            {
                AutoPopDelay = 5000,
                InitialDelay = 500,
                ReshowDelay = 500,
                ShowAlways = true
            };
            controltip.SetToolTip(control, tip);
        }

        #endregion
        #region Content Button and key Events     
        
        private void ButtonHelp_Click(object sender, EventArgs e)
        {
            // The finally block restores the cursor even when opening help fails.
            Cursor = Cursors.WaitCursor;

            try
            {
                HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.37.html");
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowBLCustomError(AppStrings.appMsgHelpFileNotFound, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            // Goes through FormClosing, so the unsaved-changes prompt applies here as well as to
            // Escape, which the designer maps to this button.
            Close();
        }

        private void FormMethodInfo_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in the designer, so F1 reaches the form whichever control has
            // focus.
            if (e.KeyCode == Keys.F1)
                ButtonHelp_Click(sender, e);
        }

        #endregion

        #region Icon Buttons

        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Controller errors are reported in a message box rather than propagated.
                NewSampleMethod();
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
        }

        private void ButtonEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // Reloads the selected method into TempMethod and the controls before unlocking
                // them; with nothing selected the click does nothing.
                if (comboBoxPumpTestList.SelectedIndex >= 0)
                {
                    LoadCurrentSampleMethod();
                    SetControlStatus(UserAction.Edit);
                }
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
        }

        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            try
            {
                RemoveSelectedSampleMethod();
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
        }

        private void ButtonSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The rebind resets the selection. The handler is attached again by then, so
                // reselecting by ShortName reloads the saved method into the controls.
                if (SaveMethod())
                {
                    UpdateComboboxSampleMethodList();
                    if (m_selectedMethod != null)
                        comboBoxPumpTestList.SelectedValue = m_selectedMethod;
                }
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.ToString(), ex);
            }
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            // After New the selection is -1; choosing the first item shows a real method again.
            // The explicit load below also covers Cancel after Edit, where the index does not
            // change.
            if (comboBoxPumpTestList.SelectedIndex == -1 && comboBoxPumpTestList.Items.Count > 0)
            {
                comboBoxPumpTestList.SelectedIndex = 0;
            }
            LoadCurrentSampleMethod();
            SetControlStatus(UserAction.Cancel);
        }

        #endregion

        #region ValuesSamplingMethod
        private void ComboBoxPumpTestList_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadCurrentSampleMethod();
        }

        private void ComboBoxSampleRateUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Adjusts the value box for the new unit first, so validation sees a value that fits
            // the unit.
            SetRateValueAfterUnitIsChanged();
            if (ValidateSampleRate())
            {
                PropagateSampleRateToMethodEditor();
            }
        }

        private void LabelSamplesLeftValue_TextChanged(object sender, EventArgs e)
        {
            // Compares text, so only exactly "0" is green. Negative counts, which mean the steps
            // exceed the maximum, and any remaining count are red.
            if (labelSamplesLeftValue.Text != "0")
            {
                labelSamplesLeftValue.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                labelSamplesLeftValue.ForeColor = System.Drawing.Color.Green;
            }
        }

        private void TextBoxDescription_TextChanged(object sender, EventArgs e)
        {
            // Written straight into TempMethod, so the close-time modification check sees it.
            m_samplingMethodController.TempMethod.Description = textBoxDescription.Text;
        }

        private void TextBoxDisplayName_TextChanged(object sender, EventArgs e)
        {
            // The limit is 32 UTF-8 bytes of the trimmed text. For example, eleven characters of 3
            // bytes each make 33 bytes, and the box reverts to the last accepted name. That revert
            // raises this handler again with the old name, which passes.
            if ((System.Text.Encoding.UTF8.GetBytes(textBoxDisplayName.Text.Trim()).Length) > 32)
            {
                textBoxDisplayName.Text = m_samplingMethodController.TempMethod.DisplayName;
            }
            else
            {
    			m_samplingMethodController.TempMethod.DisplayName = textBoxDisplayName.Text.Trim();
            }
        }

        private void TextBoxSampleRateValue_TextChanged(object sender, EventArgs e)
        {
            // The designer wires this to both NumericValueChanged and TextChanged. A failing check
            // shows its message and refocuses the box.
            if (ValidateSampleRate())
            {
                PropagateSampleRateToMethodEditor();
            }
        }

        private void MethodEditorSteps_SummaryOfSamplesChanged(object sender, MethodEditorEventArgs e)
        {
            // For example, a maximum of 100 and steps totalling 120 give -20, shown in red.
            var summary = m_samplingMethodController.MaximumNumberOfSamplesForUserDefinedSamplingMethod - e.SummaryOfSamples;
            labelSamplesLeftValue.Text = summary.ToString();
        }

        #endregion

        #endregion

        #region Methods

        private int UpdateComboboxSampleMethodList()
        {
            // Column 2 is displayed and column 1 is the value; that value is what
            // SetTempMethodByShortName and DeleteSamplingMethod receive.
            var sample_methods = m_samplingMethodController.LoadMethodList(MethodListCategory.User);
            comboBoxPumpTestList.DisplayMember = sample_methods.Table.Columns[2].ColumnName.ToString();
            comboBoxPumpTestList.ValueMember = sample_methods.Table.Columns[1].ColumnName.ToString();
            comboBoxPumpTestList.DataSource = sample_methods;

            // Returns the selection after binding; the callers shown ignore it.
            return comboBoxPumpTestList.SelectedIndex;
        }

        private void PropagateSampleRateToMethodEditor()
        {
            // The combo index is cast to LoggerSampleRateUnit, so the order of the combo items
            // must match the enum order. The step editor is then reloaded so its rows use the new
            // base rate.
            m_samplingMethodController.TempMethod.BaseSampleRate = SamplingMethod.GenerateSampleRateCommandString(textBoxSampleRateValue.Text, (LoggerSampleRateUnit)comboBoxSampleRateUnit.SelectedIndex);
            LoadSteps();
        }

        private void LoadSteps()
        {
            string unit = "";
            double numericValue = 0.0D;
            // Parses BaseSampleRate back into a unit string and a numeric value for the step
            // editor.
            SamplingMethod.GetUnitAndValueFromSampleRate(m_samplingMethodController.TempMethod.BaseSampleRate, ref unit, ref numericValue);
            methodEditorSteps.LoadClusters(m_samplingMethodController.TempMethod.MethodClusters, numericValue, unit);
        }

        private void RemoveSelectedSampleMethod()
        {
            // Acts only with a selection. After a confirmed delete the list is rebound; either way
            // the current selection, if any, is reloaded into the controls.
            if (comboBoxPumpTestList.SelectedIndex >= 0)
            {
                if (MessageBox.Show(AppStrings.appMsgSamplingMethodDeleteMethod, ResourceManagerWrapper.MessageBoxTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    // Reads the value column (column 1), not the displayed text.
                    var displayName = comboBoxPumpTestList.SelectedValue.ToString();
                    m_samplingMethodController.DeleteSamplingMethod(displayName);
                    UpdateComboboxSampleMethodList();
                }
                LoadCurrentSampleMethod();
            }
        }

        private void LoadCurrentSampleMethod()
        {
            // With no selection, for example after New or with an empty list, TempMethod becomes
            // an empty method.
            if (comboBoxPumpTestList.SelectedIndex >= 0)
            {
                var selectedDisplayName = comboBoxPumpTestList.SelectedValue.ToString();
                m_samplingMethodController.SetTempMethodByShortName(selectedDisplayName);
            }
            else
            {
                m_samplingMethodController.SetTempMethodEmpty();
            }
            LoadDataIntoComponents();
        }

        private void LoadDataIntoComponents()
        {
            textBoxDisplayName.Text = m_samplingMethodController.TempMethod.DisplayName;
            textBoxDescription.Text = m_samplingMethodController.TempMethod.Description;

            // maybe an invalid sampling rate is in the method; it is the best for the description and BaseSampleRate to be in sync
            var displayedRateValue = "";
            var rateUnit = LoggerSampleRateUnit.Second;
            // This overload yields the unit as the enum and the value as display text.
            SamplingMethod.GetUnitAndValueFromSampleRate(m_samplingMethodController.TempMethod.BaseSampleRate, ref rateUnit, ref displayedRateValue);
            // The same enum-to-index mapping that PropagateSampleRateToMethodEditor casts back.
            comboBoxSampleRateUnit.SelectedIndex = (int)rateUnit;

            textBoxSampleRateValue.Text = displayedRateValue;
            // Set before the step editor is loaded, so the count the editor reports while loading
            // replaces it. A new method starts with the full maximum left.
            if (m_samplingMethodController.TempMethod.IsNew())
            {
                labelSamplesLeftValue.Text = m_samplingMethodController.MaximumNumberOfSamplesForUserDefinedSamplingMethod.ToString();
            }
            else
            {
                labelSamplesLeftValue.Text = "0";
            }
            // Runs on every load, even in browse mode. It rebuilds BaseSampleRate from the
            // controls without validating it, then fills the step editor.
            PropagateSampleRateToMethodEditor();
        }

        private void NewSampleMethod()
        {
            if (m_samplingMethodController.CanCreateNewMethod())
            {
                // Changing the selection to -1 raises SelectedIndexChanged, whose handler loads an
                // empty TempMethod before the fields unlock.
                comboBoxPumpTestList.SelectedIndex = -1;
                SetControlStatus(UserAction.New);
            }
            else
            {
                MessageBox.Show(AppStrings.appMsgSamplingMethodReachMaximumMethods, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private bool SaveMethod()
        {
            // Detached so selection changes during validation or saving cannot reload TempMethod
            // over the edits. Each return path attaches it again.
            comboBoxPumpTestList.SelectedIndexChanged -= ComboBoxPumpTestList_SelectedIndexChanged;

            // Checks run in order: name, rate, clusters per row, clusters across rows, then the
            // summary. The first failure shows its message and stops the save.
            if (!m_samplingMethodController.IsValidDisplayName(textBoxDisplayName.Text))
            {
                MessageBox.Show(AppStrings.appMsgSamplingMethodDisplayName, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                comboBoxPumpTestList.SelectedIndexChanged += ComboBoxPumpTestList_SelectedIndexChanged;
                return false;
            }

            if (!ValidateSampleRate())
            {
                comboBoxPumpTestList.SelectedIndexChanged += ComboBoxPumpTestList_SelectedIndexChanged;
                return false;
            }

            if (!m_samplingMethodController.IsValidClustersEveryRow(m_samplingMethodController.TempMethod.MethodClusters))
            {
                MessageBox.Show(AppStrings.appMsgInvalidClustersEveryRow, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                comboBoxPumpTestList.SelectedIndexChanged += ComboBoxPumpTestList_SelectedIndexChanged;
                return false;
            }
            if (!m_samplingMethodController.IsValidClustersAllRows(m_samplingMethodController.TempMethod.MethodClusters))
            {
                MessageBox.Show(AppStrings.appMsgInvalidClustersAllRows, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                comboBoxPumpTestList.SelectedIndexChanged += ComboBoxPumpTestList_SelectedIndexChanged;
                return false;
            }
            if (!m_samplingMethodController.IsValidClustersSummary(m_samplingMethodController.TempMethod.MethodClusters))
            {
                MessageBox.Show(AppStrings.appMsgInvalidClustersSummary, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                comboBoxPumpTestList.SelectedIndexChanged += ComboBoxPumpTestList_SelectedIndexChanged;
                return false;
            }

            // After saving, the form returns to browse mode and remembers the ShortName so
            // ButtonSave_Click can reselect it.
            m_samplingMethodController.SaveMethod();
            SetControlStatus(UserAction.Save);
            m_selectedMethod = m_samplingMethodController.TempMethod.ShortName;

            comboBoxPumpTestList.SelectedIndexChanged += ComboBoxPumpTestList_SelectedIndexChanged;
            return true;
        }

        private void SetControlStatus(UserAction action)
        {


            bool userHasSelectedMode;

            // New and Edit enter edit mode; every other action, including unknown values, returns
            // to browse mode.
            switch (action)
            {
                case UserAction.New:
                case UserAction.Edit:
                    userHasSelectedMode = true;
                    break;
                case UserAction.Save:
                case UserAction.Cancel:
                case UserAction.Delete:
                case UserAction.FormLoad:
                default:
                    userHasSelectedMode = false;
                    break;
            }

            // The list and icon buttons are always the inverse of the fields, editor, Save and
            // Cancel, so browsing and editing never overlap.
            comboBoxPumpTestList.Enabled = !userHasSelectedMode;
            textBoxDisplayName.Enabled = userHasSelectedMode;
            textBoxDescription.Enabled = userHasSelectedMode;
            textBoxSampleRateValue.Enabled = userHasSelectedMode;
            comboBoxSampleRateUnit.Enabled = userHasSelectedMode;
            methodEditorSteps.Enabled = userHasSelectedMode;

            buttonAdd.Enabled = !userHasSelectedMode;
            buttonEdit.Enabled = !userHasSelectedMode;
            buttonDelete.Enabled = !userHasSelectedMode;

            buttonSave.Enabled = userHasSelectedMode;
            buttonCancel.Enabled = userHasSelectedMode;
        }

        private bool ValidateSampleRate()
        {
            // The unit is passed as the combo index cast to the enum; on failure the message is
            // shown and focus moves to the value box.
            if (!m_samplingMethodController.IsValidSampleRate(textBoxSampleRateValue.Text, (LoggerSampleRateUnit)comboBoxSampleRateUnit.SelectedIndex))
            {
                MessageBox.Show(AppStrings.appMsgSampleRateRange, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                textBoxSampleRateValue.Focus();
                return false;
            }

            return true;
        }

        private void SetRateValueAfterUnitIsChanged()
        {
            // The unit at index 3 takes no numeric value, so the box is hidden and cleared.
            if (comboBoxSampleRateUnit.SelectedIndex == 3)
            {
                textBoxSampleRateValue.Visible = false;
                textBoxSampleRateValue.Text = "";
            }
            else
            {
                textBoxSampleRateValue.Visible = true;
                if (textBoxSampleRateValue.Text == "")
                {
                    // Restores 1, the designer's minimum, when returning from that unit. Setting
                    // Text raises the box's change handler and its validation.
                    textBoxSampleRateValue.Text = "1";
                }
            }
        }

        #endregion

        #region Inner types

        /// <summary>
        /// The actions passed to SetControlStatus; only New and Edit unlock the fields.
        /// </summary>
        private enum UserAction
        {
            New,
            Edit,
            Save,
            Cancel,
            Delete,
            FormLoad
        }

        #endregion
    }
}
