/*
 * Lets the user choose gravity and water density modes and keeps the related inputs in step with
 * those choices. The designer builds the controls, and the Load handler then narrows the numeric
 * text boxes to their real precision and latitude/altitude ranges. The owner fills the combo boxes
 * and then calls CalcGravityDensity once. That call applies the current selections directly and
 * only afterwards subscribes the change handlers. From then on, changes to the combos, latitude,
 * altitude or TOC checkbox recompute local gravity or switch which inputs are shown and editable.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DiverOffice.BL;

namespace DiverOffice.Gui.Controls
{
    internal partial class UserControlGravityAndWaterDensitySettings : UserControl
    {
        /// <summary>
        /// Set while the altitude or latitude handler is recomputing gravity, so any value change
        /// raised during that recompute returns early instead of recursing.
        /// </summary>
        private bool m_disableEvents;

        public UserControlGravityAndWaterDensitySettings()
        {
            InitializeComponent();
        }

        public bool AltitudeUnitIsFeet { get; set; }

        public Dictionary<GravityType, string> GravityTypeList { get; set; }

        public Dictionary<DensityType, string> DensityTypeList { get; set; }

        public ComboBox ComboBoxGravity
        {
            get => comboBoxGravity;
            set => comboBoxGravity = value;
        }

        public ComboBox ComboBoxDensity
        {
            get => comboBoxDensity;
            set => comboBoxDensity = value;
        }

        public NumericTextBox TextBoxGravityValue
        {
            get => textBoxGravityValue;
            set => textBoxGravityValue = value;
        }

        public Label LabelGravityUnit
        {
            get => labelGravityUnit;
            set => labelGravityUnit = value;
        }

        public NumericTextBox TextBoxLatitudeValue
        {
            get => textBoxLatitudeValue;
            set => textBoxLatitudeValue = value;
        }

        public Label LabelLatitudeUnit
        {
            get => labelLatitudeUnit;
            set => labelLatitudeUnit = value;
        }

        public NumericTextBox TextBoxAltitudeValue
        {
            get => textBoxAltitudeValue;
            set => textBoxAltitudeValue = value;
        }

        public Label LabelAltitudeUnit
        {
            get => labelAltitudeUnit;
            set => labelAltitudeUnit = value;
        }

        public CheckBox CheckBoxUseToc
        {
            get => checkBoxUseToc;
            set => checkBoxUseToc = value;
        }

        public CheckBox CheckBoxDiverHubBaroComp
        {
            get => checkBoxDiverHubBaroComp;
            set => checkBoxDiverHubBaroComp = value;
        }

        public NumericTextBox TextBoxDensityValue
        {
            get => textBoxDensityValue;
            set => textBoxDensityValue = value;
        }

        public Label LabelDensityUnit
        {
            get => labelDensityUnit;
            set => labelDensityUnit = value;
        }

        /// <summary>
        /// When the TOC checkbox is checked, this value is converted into the current altitude unit
        /// and written to the altitude box; null writes 0.
        /// </summary>
        public ValueUnit TopOfCasingValue { get; set; }

        /// <summary>
        /// The combo boxes must already hold items with GravityType and DensityType values, because
        /// a null SelectedValue cannot be unboxed in the casts below. The settings are applied
        /// while the change handlers are still detached, so setting the baro-comp state here does
        /// not fire the combo or TOC handlers.
        /// </summary>
        public void CalcGravityDensity()
        {
            CaculateGravity();
            SetDensitySettings();
            SetGravitySettings();
            CheckBoxDiverHubBaroComp_CheckedChanged(null, null);
            // due to problems with CheckBoxUseToc_CheckedChanged, comboBoxDensity and comboBoxGravity are on the event handler in the EnableEventHandlers
            EnableEventHandlers();
        }

        /// <summary>
        /// Subscribes the change handlers that keep the inputs in step; until this runs, edits to
        /// these controls have no side effects.
        /// </summary>
        public void EnableEventHandlers()
        {
            ComboBoxDensity.SelectedIndexChanged += ComboBoxDensity_SelectedIndexChanged;
            ComboBoxGravity.SelectedIndexChanged += ComboBoxGravity_SelectedIndexChanged;
            TextBoxAltitudeValue.NumericValueChanged += TextBoxAltitudeValue_NumericValueChanged;
            TextBoxLatitudeValue.NumericValueChanged += TextBoxLatitudeValue_NumericValueChanged;
            checkBoxUseToc.CheckedChanged += CheckBoxUseToc_CheckedChanged;
        }

        private void GravityAndWaterDensitySettings_Load(object sender, EventArgs e)
        {
            SetTextBoxesDecimals();
        }

        /// <summary>
        /// Replaces the designer's defaults of precision 8 and limits of ±1,000,000. Gravity keeps
        /// 5 digits and density 4. Latitude may be negative and is limited to the baro compensation
        /// range. Altitude limits are converted from meters into the application's altitude unit,
        /// so the box checks its range in the unit the user sees.
        /// </summary>
        private void SetTextBoxesDecimals()
        {
            TextBoxGravityValue.NumericPrecision = 5;
            TextBoxDensityValue.NumericPrecision = 4;

            TextBoxLatitudeValue.AllowNegative = true;
            TextBoxLatitudeValue.AllowDecimal = true;
            TextBoxLatitudeValue.Minimum = (decimal)BaroCompensationParameters.MinimumLatitude;
            TextBoxLatitudeValue.Maximum = (decimal)BaroCompensationParameters.MaximumLatitude;
            TextBoxLatitudeValue.CheckPrecision = true;
            TextBoxLatitudeValue.NumericScaleOnFocus = 4;
            TextBoxLatitudeValue.NumericScaleOnLostFocus = 4;

            TextBoxAltitudeValue.AllowDecimal = true;
            TextBoxAltitudeValue.AllowNegative = false;
            TextBoxAltitudeValue.Minimum = AltitudeUnitConversion(BaroCompensationParameters
                .MinimumAltitudeInMeter);
            TextBoxAltitudeValue.Maximum = AltitudeUnitConversion(BaroCompensationParameters
                .MaximumAltitudeInMeter);
            TextBoxAltitudeValue.CheckPrecision = true;
            TextBoxAltitudeValue.NumericScaleOnFocus = 4;
            TextBoxAltitudeValue.NumericScaleOnLostFocus = 4;
        }

        private decimal AltitudeUnitConversion(double altitude)
        {
            return (decimal) UnitConvertWrapper.ConvertLength(altitude, UnitConvertWrapper.Meter,
                ApplicationUnitController.GetInstance().CurrentApplicationUnits.AltitudeUnit.ExportName);
        }

        /// <summary>
        /// Does nothing unless gravity is Local, and leaves the gravity text unchanged if either
        /// box fails to parse as a double. The altitude is shown in the application unit, so it is
        /// converted back to meters before Formulas.GetGravity. The result is written with 5
        /// decimals to match the gravity box's precision.
        /// </summary>
        private void CaculateGravity()
        {
            if ((GravityType) comboBoxGravity.SelectedValue != GravityType.Local)
            {
                return;
            }

            if (double.TryParse(TextBoxLatitudeValue.Text, out var latitude)
                && double.TryParse(TextBoxAltitudeValue.Text, out var altitude))
            {
                //Convert altitude to meter
                altitude = UnitConvertWrapper.ConvertLength(altitude,
                    ApplicationUnitController.GetInstance().CurrentApplicationUnits.AltitudeUnit.ExportName,
                    UnitConvertWrapper.Meter);
                var gravity = Formulas.GetGravity(latitude, altitude);
                TextBoxGravityValue.Text = gravity.ToString("F5");
            }
        }

        /// <summary>
        /// Every branch keeps the density box and its unit visible. Fresh and Salt make the box
        /// editable, and only Salt also shows the description label. Other, and any unlisted value,
        /// show the box read-only.
        /// </summary>
        private void SetDensitySettings()
        {
            switch ((DensityType) ComboBoxDensity.SelectedValue)
            {
                case DensityType.Fresh:
                    labelDensityDescription.Visible = false;
                    TextBoxDensityValue.Visible = true;
                    TextBoxDensityValue.Enabled = true;
                    LabelDensityUnit.Visible = true;
                    break;
                case DensityType.Salt:
                    labelDensityDescription.Visible = true;
                    TextBoxDensityValue.Visible = true;
                    TextBoxDensityValue.Enabled = true;
                    LabelDensityUnit.Visible = true;
                    break;
                case DensityType.Other:
                default:
                    labelDensityDescription.Visible = false;
                    TextBoxDensityValue.Visible = true;
                    TextBoxDensityValue.Enabled = false;
                    LabelDensityUnit.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Local shows the latitude/altitude panel and makes gravity read-only because it is
        /// computed. Altitude stays editable only while TOC is unchecked. Material lets the user
        /// type gravity, and Standard or any unlisted value writes the fixed 9.80665.
        /// </summary>
        private void SetGravitySettings()
        {
            switch ((GravityType) comboBoxGravity.SelectedValue)
            {
                case GravityType.Local:
                    panelGravity.Visible = true;
                    TextBoxGravityValue.Enabled = false;
                    checkBoxUseToc.Enabled = true;

                    TextBoxAltitudeValue.Enabled = !CheckBoxUseToc.Checked;
                    CaculateGravity();
                    break;
                case GravityType.Material:
                    panelGravity.Visible = false;
                    TextBoxGravityValue.Enabled = true;
                    break;
                case GravityType.Standard:
                default:
                    panelGravity.Visible = false;
                    TextBoxGravityValue.Enabled = false;
                    // ToString uses the current culture, which is also the culture
                    // CaculateGravity's double.TryParse reads with.
                    TextBoxGravityValue.Text = 9.80665.ToString();
                    break;
            }
        }

        private void ComboBoxDensity_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetDensitySettings();
        }

        private void ComboBoxGravity_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetGravitySettings();
        }

        /// <summary>
        /// Recomputes local gravity from the new altitude, guarded by m_disableEvents.
        /// </summary>
        private void TextBoxAltitudeValue_NumericValueChanged(object sender, EventArgs e)
        {
            if (m_disableEvents)
            {
                return;
            }

            m_disableEvents = true;

            CaculateGravity();

            m_disableEvents = false;
        }

        /// <summary>
        /// Same guarded recompute as the altitude handler, triggered by latitude.
        /// </summary>
        private void TextBoxLatitudeValue_NumericValueChanged(object sender, EventArgs e)
        {
            if (m_disableEvents)
            {
                return;
            }

            m_disableEvents = true;

            CaculateGravity();

            m_disableEvents = false;
        }

        /// <summary>
        /// Checking disables the altitude box and fills it from TopOfCasingValue in the altitude
        /// unit. Unchecking only re-enables the box and keeps the value last written.
        /// </summary>
        private void CheckBoxUseToc_CheckedChanged(object sender, EventArgs e)
        {
            textBoxAltitudeValue.Enabled = !checkBoxUseToc.Checked;
            if (checkBoxUseToc.Checked)
            {
                TextBoxAltitudeValue.NumericValue = TopOfCasingValue == null ? 0
                    : UnitConvertWrapper.ConvertLength(TopOfCasingValue.Value, TopOfCasingValue.ExportUnit,
                        ApplicationUnitController.GetInstance().CurrentApplicationUnits.AltitudeUnit.ExportName);
            }
        }

        /// <summary>
        /// These indexes depend on the item order the owner put into the combos. Checking locks
        /// density, gravity and TOC (TOC forced on). Unchecking only unlocks them and does not
        /// restore earlier selections or the TOC state.
        /// </summary>
        private void CheckBoxDiverHubBaroComp_CheckedChanged(object sender, EventArgs e)
        {
            // 2 in comboBoxDensity is salt water
            // 1 in comboBoxGravity is local
            if (checkBoxDiverHubBaroComp.Checked)
            {
                comboBoxDensity.SelectedIndex = 2;
                comboBoxGravity.SelectedIndex = 1;

                comboBoxDensity.Enabled = false;
                comboBoxGravity.Enabled = false;

                checkBoxUseToc.Checked = true;
                checkBoxUseToc.Enabled = false;
            }
            else
            {
                comboBoxDensity.Enabled = true;
                comboBoxGravity.Enabled = true;
                checkBoxUseToc.Enabled = true;
            }
        }
    }
}
