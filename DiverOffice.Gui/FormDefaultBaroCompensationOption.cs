/*
 * Shows a project's default barometric compensation settings in a dialog and saves them when the
 * user clicks Apply. The constructor builds the embedded gravity and water density control and
 * binds its two type combo boxes. The Load handler then fetches the defaults for the project and
 * fills those fields and the barometer location list. Apply reads the same controls back,
 * replacing any unparseable number with a fixed fallback. It optionally pushes a copy to existing
 * locations and raises a static event, then saves the defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DiverOffice.Gui.Controls;

namespace DiverOffice.Gui
{
    public partial class FormDefaultBaroCompensationOption : Form
    {
        /// <summary>
        /// The barometer combo box binds BL.Location objects; these are the names of the properties
        /// read from each item for its display text and for SelectedValue, which the save methods
        /// cast to int.
        /// </summary>
        const string NAMEOFDISPLAYMEMBER = "Name";
        const string NAMEOFVALUEMEMBER = "ID";

        /// <summary>
        /// Filled in the Load handler; UpdateDefaultBaroCompSettings overwrites its fields and
        /// saves this same object, so Apply relies on Load having run first.
        /// </summary>
        BL.BaroCompensationParameters m_baroCompensationOption;

        /// <summary>
        /// Null until AddUserControlGravityAndWaterDensity runs in the constructor; every later
        /// member reaches the gravity, latitude, altitude and density fields through it.
        /// </summary>
        UserControlGravityAndWaterDensitySettings UserControlGravityAndWaterDensity { get; set; }

        /// <summary>
        /// The initializer is always replaced by the constructor argument, which selects whose
        /// defaults are loaded.
        /// </summary>
        private readonly int m_projectId = -1;

        /// <summary>
        /// Static, so listeners subscribe without a form instance; it is raised only when the
        /// apply-to-existing box is checked.
        /// </summary>
        public static event EventHandler LocationBarometerChanged;             

        // Constructor
        public FormDefaultBaroCompensationOption(int projectId)
        {
            m_projectId = projectId;
        
            // InitializeComponent must run first because it creates panel1, into which the next
            // call places the user control; that control must exist before its properties are set
            // below.
            InitializeComponent();
            AddUserControlGravityAndWaterDensity();
            UserControlGravityAndWaterDensity.AltitudeUnitIsFeet = BL.UnitConvertWrapper.UnitIsFeet(BL.ApplicationUnitController.GetInstance().CurrentApplicationUnits.AltitudeUnit.ExportName);

            // Sets the combobox for all Gravity types 
            var gravityDictionary = BL.LocationController.GetInstance().GetGravityTypeList();
            // A BindingSource over the dictionary exposes its key/value pairs: the Value is shown
            // and the Key becomes SelectedValue, later cast to BL.GravityType.
            UserControlGravityAndWaterDensity.ComboBoxGravity.DataSource = new BindingSource(gravityDictionary, null);
            UserControlGravityAndWaterDensity.ComboBoxGravity.DisplayMember = "Value";
            UserControlGravityAndWaterDensity.ComboBoxGravity.ValueMember = "Key";


            // Sets the combobox for all Density types 
            var waterDensityDictionary = BL.LocationController.GetInstance().GetDensityTypeList();
            // Same binding as gravity; the Key is cast to BL.DensityType when saving.
            UserControlGravityAndWaterDensity.ComboBoxDensity.DataSource = new BindingSource(waterDensityDictionary, null);
            UserControlGravityAndWaterDensity.ComboBoxDensity.DisplayMember = "Value";
            UserControlGravityAndWaterDensity.ComboBoxDensity.ValueMember = "Key";


        }

        private void FormDefaultBaroCompensationOption_Load(object sender, System.EventArgs e)
        {
            // Locks the minimum width to the current width with no minimum height, so
            // GrowAndShrink autosizing changes only the height, shrinking the form when panel1 is
            // hidden.
            this.MinimumSize = new System.Drawing.Size(this.Width, 0);
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.AutoSize = true;
            // A null license or a license without custom water density hides the gravity and
            // density settings.
            panel1.Visible = BL.ApplicationController.License?.EnableCustomWaterDensity ?? false;
            m_baroCompensationOption = BL.LocationController.GetInstance().GetDefaultBaroCompensationOptions(m_projectId);


            // NaN is shown as an empty box; other values use fixed decimals, e.g. gravity 9.80665
            // as "9.80665", latitude and altitude four places, density two, formatted with the
            // current culture that double.TryParse also uses on save.
            UserControlGravityAndWaterDensity.TextBoxGravityValue.Text  = double.IsNaN(m_baroCompensationOption.GravityValue) ? "" : m_baroCompensationOption.GravityValue.ToString("f5");
            UserControlGravityAndWaterDensity.LabelGravityUnit.Text     = m_baroCompensationOption.GravityUnit.GuiName;
            UserControlGravityAndWaterDensity.TextBoxLatitudeValue.Text = double.IsNaN(m_baroCompensationOption.LatitudeValue) ? "" : m_baroCompensationOption.LatitudeValue.ToString("f4");
            UserControlGravityAndWaterDensity.LabelLatitudeUnit.Text    = m_baroCompensationOption.LatitudeUnit.GuiName;
            UserControlGravityAndWaterDensity.TextBoxAltitudeValue.Text = double.IsNaN(m_baroCompensationOption.AltitudeValue) ? "" : m_baroCompensationOption.AltitudeValue.ToString("f4");
            UserControlGravityAndWaterDensity.LabelAltitudeUnit.Text    = m_baroCompensationOption.AltitudeUnit.GuiName;
            UserControlGravityAndWaterDensity.CheckBoxUseToc.Checked    = m_baroCompensationOption.AltitudeUseToc;
            UserControlGravityAndWaterDensity.TextBoxDensityValue.Text  = double.IsNaN(m_baroCompensationOption.DensityValue) ? "" : m_baroCompensationOption.DensityValue.ToString("f2");
            UserControlGravityAndWaterDensity.LabelDensityUnit.Text     = m_baroCompensationOption.DensityUnit.GuiName;
            // Selections are set after the text fields so that CalcGravityDensity, called next,
            // sees both the loaded values and the chosen types.
            UserControlGravityAndWaterDensity.ComboBoxGravity.SelectedValue = m_baroCompensationOption.GravityType;
            UserControlGravityAndWaterDensity.ComboBoxDensity.SelectedValue = m_baroCompensationOption.DensityType;

            UserControlGravityAndWaterDensity.CalcGravityDensity();

            UserControlGravityAndWaterDensity.CheckBoxDiverHubBaroComp.Checked = m_baroCompensationOption.UseDiverHubBaroComp;

            // The location list must be bound before SelectedValue can be matched against each
            // item's ID.
            PopulateBarometerLocation();

            cboboxBarometerLocation.SelectedValue = m_baroCompensationOption.BaroLocationID;
        }


       

        /// <summary>
        /// Created in code rather than by the designer, then added to panel1 and styled from the
        /// form's resources under the key "UserControlGravityAndWaterDensity"; Fill docking makes
        /// it track panel1's size.
        /// </summary>
        private void AddUserControlGravityAndWaterDensity()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDefaultBaroCompensationOption));
            UserControlGravityAndWaterDensity = new UserControlGravityAndWaterDensitySettings();
            this.panel1.Controls.Add(this.UserControlGravityAndWaterDensity);
            resources.ApplyResources(this.UserControlGravityAndWaterDensity, "UserControlGravityAndWaterDensity");
            this.UserControlGravityAndWaterDensity.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.UserControlGravityAndWaterDensity.Name = "UserControlGravityAndWaterDensity";
            this.UserControlGravityAndWaterDensity.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Populates the barometer location combobox with all barometer locations. 
        /// Only barometer locations are shown. 
        /// </summary>
        private void PopulateBarometerLocation()
        {
            try
            {
                // DataSource is cleared first because WinForms does not allow Items to be modified
                // while a data source is bound.
                cboboxBarometerLocation.DataSource = null;
                cboboxBarometerLocation.Items.Clear();

                var locations = BL.LocationController.GetInstance().GetBaroLocations();

                var dropDownLocations = new List<BL.Location>();
                // Copies the dictionary's values into a list for binding; an empty dictionary
                // leaves the box empty, so SelectedValue is null and is saved as -1.
                foreach(var locationId in locations.Keys)
                {
                    dropDownLocations.Add(locations[locationId]);
                }

                cboboxBarometerLocation.DataSource = dropDownLocations;
                cboboxBarometerLocation.DisplayMember = NAMEOFDISPLAYMEMBER;
                cboboxBarometerLocation.ValueMember = NAMEOFVALUEMEMBER;
            }
            catch (Exception)
            {
                // Rethrowing with a bare throw keeps the stack trace; the exception reaches the
                // Load handler.
                throw;
            }
        }


        /// <summary>
        /// Applies the settings to existing mon points.
        /// </summary>
        private void ApplySettingsToExistingMonPoints()
        {
            // Builds a new parameters object from the current controls with the same parsing as
            // UpdateDefaultBaroCompSettings: text that fails to parse becomes gravity 9.80665,
            // latitude 45.5069, altitude 0 or density 1000, e.g. an empty gravity box yields
            // 9.80665. Units come from the current application units, not from the loaded
            // defaults.
            BL.BaroCompensationParameters baroCompensationOption = new BL.BaroCompensationParameters(-1, -1)
            {
                BaroLocationID      = cboboxBarometerLocation.SelectedValue != null ? (int)cboboxBarometerLocation.SelectedValue : -1,
                GravityType         = (BL.GravityType)UserControlGravityAndWaterDensity.ComboBoxGravity.SelectedValue,
                GravityValue        = double.TryParse(UserControlGravityAndWaterDensity.TextBoxGravityValue.Text, out var gravityValueTemp) ? gravityValueTemp : 9.80665,
                GravityUnit         = BL.ApplicationUnitController.GetInstance().CurrentApplicationUnits.GravityUnit,
                LatitudeValue       = double.TryParse(UserControlGravityAndWaterDensity.TextBoxLatitudeValue.Text, out var latitudeValueTemp) ? latitudeValueTemp : 45.5069,
                LatitudeUnit        = BL.ApplicationUnitController.GetInstance().CurrentApplicationUnits.LatitudeUnit,
                AltitudeValue       = double.TryParse(UserControlGravityAndWaterDensity.TextBoxAltitudeValue.Text, out var altitudeValueTemp) ? altitudeValueTemp : 0,
                AltitudeUnit        = BL.ApplicationUnitController.GetInstance().CurrentApplicationUnits.AltitudeUnit,
                AltitudeUseToc      = UserControlGravityAndWaterDensity.CheckBoxUseToc.Checked,
                DensityType         = (BL.DensityType)UserControlGravityAndWaterDensity.ComboBoxDensity.SelectedValue,
                DensityValue        = double.TryParse(UserControlGravityAndWaterDensity.TextBoxDensityValue.Text, out var densityValueTemp) ? densityValueTemp : 1000,
                DensityUnit         = BL.ApplicationUnitController.GetInstance().CurrentApplicationUnits.DensityUnit,
                UseDiverHubBaroComp = UserControlGravityAndWaterDensity.CheckBoxDiverHubBaroComp.Checked
            };

            // Update all mon points in all locations. 
            BL.LocationController.GetInstance().ApplyBaroCompensationOptionsToAllRegularLocations(baroCompensationOption);
        }

        /// <summary>
        /// Updates the default baro comp settings.
        /// </summary>
        private void UpdateDefaultBaroCompSettings()
        {
            // Mutates the object loaded in Load; a null selection from an empty list becomes -1.
            m_baroCompensationOption.BaroLocationID = cboboxBarometerLocation.SelectedValue != null ? (int)cboboxBarometerLocation.SelectedValue : -1;
            m_baroCompensationOption.GravityType = (BL.GravityType)UserControlGravityAndWaterDensity.ComboBoxGravity.SelectedValue;
            m_baroCompensationOption.GravityValue = double.TryParse(UserControlGravityAndWaterDensity.TextBoxGravityValue.Text, out var gravValueTemp) ? gravValueTemp : 9.80665;
            // Each unit is reset to the current application unit, so the typed numbers are stored
            // as values in those units.
            m_baroCompensationOption.GravityUnit = BL.ApplicationUnitController.GetInstance().CurrentApplicationUnits.GravityUnit;
            m_baroCompensationOption.LatitudeValue = double.TryParse(UserControlGravityAndWaterDensity.TextBoxLatitudeValue.Text, out var latValueTemp) ? latValueTemp : 45.5069;
            m_baroCompensationOption.LatitudeUnit = BL.ApplicationUnitController.GetInstance().CurrentApplicationUnits.LatitudeUnit;
            m_baroCompensationOption.AltitudeValue = double.TryParse(UserControlGravityAndWaterDensity.TextBoxAltitudeValue.Text, out var altValueTemp) ? altValueTemp : 0;
            m_baroCompensationOption.AltitudeUnit = BL.ApplicationUnitController.GetInstance().CurrentApplicationUnits.AltitudeUnit;
            m_baroCompensationOption.AltitudeUseToc = UserControlGravityAndWaterDensity.CheckBoxUseToc.Checked;
            m_baroCompensationOption.UseDiverHubBaroComp = UserControlGravityAndWaterDensity.CheckBoxDiverHubBaroComp.Checked;
            m_baroCompensationOption.DensityType = (BL.DensityType)UserControlGravityAndWaterDensity.ComboBoxDensity.SelectedValue;
            m_baroCompensationOption.DensityValue = double.TryParse(UserControlGravityAndWaterDensity.TextBoxDensityValue.Text, out var densValueTemp) ? densValueTemp : 1000;
            m_baroCompensationOption.DensityUnit = BL.ApplicationUnitController.GetInstance().CurrentApplicationUnits.DensityUnit;
            // Save the baro comp options in the DB
            BL.LocationController.GetInstance().SaveDefaultBaroCompensationOptions(m_baroCompensationOption);
        }

        #region Button Click Events

        /// <summary>
        /// Handles the Click event of the buttonApply control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ButtonApply_Click(object sender, EventArgs e)
        {
            // Wait cursor covers the database work below and is reset before the form closes.
            Cursor = Cursors.WaitCursor;

            // When checked, existing locations are updated and listeners notified before the
            // defaults themselves are saved.
            if (checkBoxApplyToExistingLocations.Checked)
            {
                ApplySettingsToExistingMonPoints();
                // Notify others that the baro comp options have been changed
                LocationBarometerChanged.Invoke(null, null);
            }

            // Runs whether or not the box is checked, so Apply always saves the defaults.
            UpdateDefaultBaroCompSettings();

            Cursor = Cursors.Default;

            // Closes without setting DialogResult, so a caller using ShowDialog gets the default
            // result.
            Close();
        }

        /// <summary>
        /// Handles the Click event of the ButtonCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            // Nothing is saved on Cancel; only Apply writes the settings, so edits made in the
            // form are dropped.
            Close();
        }

        #endregion Button Click Events

    }
}
