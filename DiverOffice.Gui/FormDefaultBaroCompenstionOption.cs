/*
 * Edits the default barometric compensation options of one project: gravity, latitude, altitude,
 * density, TDS and a barometer location. On load it tightens the numeric box limits and fills the
 * gravity and density combos from LocationController with their change handlers detached. It then
 * loads the stored option for the project id given to the constructor and fills the text boxes and
 * unit labels. Selection and value-change handlers keep derived fields current: latitude and
 * altitude recompute gravity, and TDS recomputes density. OK copies every UI value back into the
 * same option object, using fallbacks for text that does not parse, then saves or updates it and
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DiverOffice.BL;

namespace DiverOffice.Gui
{
    /// <summary>
    /// GUI for set default BaroCompensationOptions.
    /// </summary>
    public partial class FormDefaultBaroCompenstionOption : Form
    {
        #region Constants

        /// <summary>
        /// Property names on Location used to bind the barometer combo; OK unboxes SelectedValue
        /// with (int), so the property named here as value member must be an int.
        /// </summary>
        private const string NAMEOFDISPLAYMEMBER = "Name";
        private const string NAMEOFVALUEMEMBER = "ID";

        #endregion

        #region Fields
        /// <summary>
        /// Stays -1 unless the constructor sets it; its only use is as the key passed to
        /// GetDefaultBaroCompensationOptions on load.
        /// </summary>
        private int m_projectId = -1;
        /// <summary>
        /// Assigned in the Load handler and mutated in place by OK, so OK depends on Load having
        /// run first.
        /// </summary>
        private BaroCompenstionOption m_baroCompensationOption;
        #endregion

        #region Constructors (1)

        /// <summary>
        /// Recieve the value of projectId.
        /// 
        /// </summary>
        /// <param name="projectId">current project id</param>
        public FormDefaultBaroCompenstionOption(int projectId)
        {
            // Stored before InitializeComponent so the value is in place by the time the Load
            // handler reads it.
            m_projectId = projectId;
            InitializeComponent();
        }

        #endregion
        /// <summary>
        /// Initialize the form frist time load.
        /// </summary>
        /// <param name="sender">System.Object </param>
        /// <param name="e">System.EventArgs</param>
        private void FormDefaultBaroCompenstionOption_Load(object sender, EventArgs e)
        {
            #region initialization.
            // These settings override the designer values: gravity and density get their own
            // precision, latitude alone accepts negatives, latitude and altitude are clamped to
            // the option class limits with four decimals, and TDS accepts whole numbers only.
            textBoxGravityValue.NumericPrecision = 5;
            textBoxDensityValue.NumericPrecision = 4;
            textBoxLatitudeValue.AllowNegative = true;
            textBoxLatitudeValue.AllowDecimal = true;
            textBoxLatitudeValue.Minimum = (decimal)BaroCompenstionOption.MinimumLatitude;
            textBoxLatitudeValue.Maximum = (decimal)BaroCompenstionOption.MaximumLatitude;
            textBoxLatitudeValue.CheckPrecision = true;
            textBoxLatitudeValue.NumericScaleOnFocus = 4;
            textBoxLatitudeValue.NumericScaleOnLostFocus = 4;
            textBoxAltitudeValue.AllowDecimal = true;
            textBoxAltitudeValue.AllowNegative = false;
            textBoxAltitudeValue.Minimum = (decimal)BaroCompenstionOption.MinimumAltitude;
            textBoxAltitudeValue.Maximum = (decimal)BaroCompenstionOption.MaximumAltitude;
            textBoxAltitudeValue.CheckPrecision = true;
            textBoxAltitudeValue.NumericScaleOnFocus = 4;
            textBoxAltitudeValue.NumericScaleOnLostFocus = 4;
            textBoxTDSValue.AllowDecimal = false;
            textBoxTDSValue.AllowNegative = false;
            textBoxTDSValue.Minimum = (decimal)BaroCompenstionOption.MinimumTDS;
            textBoxTDSValue.Maximum = (decimal)BaroCompenstionOption.MaximumTDS;
            textBoxTDSValue.CheckPrecision = true;
            textBoxTDSValue.NumericScaleOnFocus = 0;
            textBoxTDSValue.NumericScaleOnLostFocus = 0;
            #endregion
            #region Gravity & Density Combobox Polupation
            // Binding a DataSource changes the selection and would raise SelectedIndexChanged,
            // whose handlers cast SelectedValue and rewrite text boxes before the stored values
            // are loaded; detaching them prevents that.
            comboBoxDensity.SelectedIndexChanged -= new EventHandler(comboBoxDensity_SelectedIndexChanged);
            comboBoxGravity.SelectedIndexChanged -= new EventHandler(comboBoxGravity_SelectedIndexChanged);

            PopulateGravityDensityList();

            comboBoxDensity.SelectedIndexChanged += new EventHandler(comboBoxDensity_SelectedIndexChanged);
            comboBoxGravity.SelectedIndexChanged += new EventHandler(comboBoxGravity_SelectedIndexChanged);

            #endregion
            #region Initialize UI witch current selected values
            // The loaded option is kept in a field so OK can write into the same object and decide
            // between save and update.
            m_baroCompensationOption =
                LocationController.GetInstance().GetDefaultBaroCompensationOptions(m_projectId);

            // NaN marks an unset value and is shown as an empty box; gravity is shown with five
            // decimals, latitude and altitude with four, density with two, and TDS with default
            // formatting.
            textBoxGravityValue.Text = double.IsNaN(m_baroCompensationOption.GravityValue)
                                           ? "" : m_baroCompensationOption.GravityValue.ToString("f5");
            labelGravityUnit.Text = m_baroCompensationOption.GravityUnit.GuiName;
            textBoxLatitudeValue.Text = double.IsNaN(m_baroCompensationOption.LatitudeValue)
                                            ? "" : m_baroCompensationOption.LatitudeValue.ToString("f4");
            labelLatitudeUnit.Text = m_baroCompensationOption.LatitudeUnit.GuiName;
            textBoxAltitudeValue.Text = double.IsNaN(m_baroCompensationOption.AltitudeValue)
                                            ? "" : m_baroCompensationOption.AltitudeValue.ToString("f4");
            labelAltitudeUnit.Text = m_baroCompensationOption.AltitudeUnit.GuiName;
            textBoxDensityValue.Text = double.IsNaN(m_baroCompensationOption.DensityValue)
                                           ? "" : m_baroCompensationOption.DensityValue.ToString("f2");
            labelDensityUnit.Text = m_baroCompensationOption.DensityUnit.GuiName;
            textBoxTDSValue.Text = double.IsNaN(m_baroCompensationOption.TDSValue)
                                       ? "" : m_baroCompensationOption.TDSValue.ToString();
            labelTDSUnit.Text = m_baroCompensationOption.TDSUnit.GuiName;
            // Locks TDS for sea water up front; the density selection handler applies the same
            // rule when the index changes.
            if (m_baroCompensationOption.DensityType == DensityType.SeaWater)
            {
                textBoxTDSValue.Enabled = false;
            }

            // The handlers are attached again here, so each gravity index tried below raises
            // SelectedIndexChanged; density selects only its final index. A standard gravity type
            // rewrites the gravity text, and sea water rewrites the TDS text, overwriting what was
            // filled in above.
            GetGravitySelectedIndex(m_baroCompensationOption.GravityType);
            GetDensitySelectedIndex(m_baroCompensationOption.DensityType);
            #endregion
            // Filled after the gravity and density combos so the location list is bound before its
            // stored ID is selected by value.
            PopulateBarometerLocation();  
            cboboxBarometerLocation.SelectedValue = m_baroCompensationOption.BaroLocationID;
  
        }


        /// <summary>
        /// Populate barometer location to the combobox.
        /// </summary>
        private void PopulateBarometerLocation()
        {
            try
            {
                // The DataSource is cleared first because WinForms refuses Items.Clear on a combo
                // while a DataSource is set.
                cboboxBarometerLocation.DataSource = null;
                cboboxBarometerLocation.Items.Clear();
                Dictionary<int,Location> locationDic = LocationController.GetInstance().GetBaroLocations();
                List<Location> locationList = new List<Location>();
                // The dictionary values are copied to a List because a ComboBox DataSource must be
                // a list, which a Dictionary is not; item order follows dictionary enumeration.
                foreach (int key in locationDic.Keys)
                {
                    locationList.Add(locationDic[key]);
                }
                cboboxBarometerLocation.DataSource = locationList;
                cboboxBarometerLocation.DisplayMember = NAMEOFDISPLAYMEMBER;
                cboboxBarometerLocation.ValueMember = NAMEOFVALUEMEMBER;
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Populate the gravity combobox and density combobox using gravity/density type and description.
        /// </summary>
        private void PopulateGravityDensityList()
        {
            #region gravity combobox
            Dictionary<GravityType, string> gravityTypeList =
                LocationController.GetInstance().GetGravityTypeList();

            // The BindingSource exposes the dictionary entries as KeyValuePair items, showing
            // Value as text and using Key as SelectedValue; GetDensitySelectedIndex relies on
            // items being of that pair type.
            comboBoxGravity.DataSource = new BindingSource(gravityTypeList, null);
            comboBoxGravity.DisplayMember = "Value";
            comboBoxGravity.ValueMember = "Key";

            #endregion

            #region density combobox

            Dictionary<DensityType, string> densityTypeList =
                LocationController.GetInstance().GetDensityTypeList();

            comboBoxDensity.DataSource = new BindingSource(densityTypeList, null);
            comboBoxDensity.DisplayMember = "Value";
            comboBoxDensity.ValueMember = "Key";

            #endregion
        }

        /// <summary>
        /// Default select a gravity value to a combobox.
        /// </summary>
        /// <param name="gravityType">gravity type,like New Value,computer</param>
        private void GetGravitySelectedIndex(GravityType gravityType)
        {          
            // Each loop step assigns the index, so the handler runs on every change; if no item
            // matches, the loop leaves the last item selected, and with an empty list nothing is
            // selected.
            for (int i = 0; i < comboBoxGravity.Items.Count; i++)
            {
                comboBoxGravity.SelectedIndex = i;
                if ((GravityType) comboBoxGravity.SelectedValue == gravityType)
                {
                    break;
                }
             }          
        }

        /// <summary>
        /// Default select a density value to a combobox.
        /// </summary>
        /// <param name="densityType">density type,like New Value,sea water</param>
        private void GetDensitySelectedIndex(DensityType densityType)
        {     
            // Keys are compared without touching the selection, so the handler fires at most once;
            // when no key matches, the last item is chosen. Example: three items and a type absent
            // from the list select index 2.
            for (int i = 0; i < comboBoxDensity.Items.Count; i++)
            {
                if (((KeyValuePair<DensityType, string>)comboBoxDensity.Items[i]).Key == densityType ||
                    i == comboBoxDensity.Items.Count - 1)
                {
                    comboBoxDensity.SelectedIndex = i;
                    break;
                }
            }

        }

        /// <summary>
        /// Compute gravity using Latitude and altitude.
        /// </summary>
        private void CaculateGravity()
        {
            // Gravity is recomputed only when both boxes hold text that parses as a double in the
            // current culture; otherwise the gravity box keeps its existing text.
            if (!(textBoxAltitudeValue.Text.Trim().Equals(String.Empty)) &&
                !(textBoxLatitudeValue.Text.Trim().Equals(String.Empty)))
            {
                double latitudeValue;
                double altitudeValue;
                if ((Double.TryParse(textBoxLatitudeValue.Text, out latitudeValue)) &&
                    (Double.TryParse(textBoxAltitudeValue.Text, out altitudeValue)))
                {
                    double returnValue = BaroCompenstionOption.CaculateGravityWithLatitudeAltitude(latitudeValue, altitudeValue);
                    // Written with five decimals, matching the format used when the form is
                    // loaded.
                    textBoxGravityValue.Text = returnValue.ToString("f5");
                }
            }
        }

        /// <summary>
        /// Compute density using TDS.
        /// </summary>
        private void CaculateDensity()
        {
            // Blank or unparsable TDS leaves the density box unchanged.
            if (!textBoxTDSValue.Text.Trim().Equals(string.Empty))
            {
                double tdsValue;
                if(Double.TryParse(textBoxTDSValue.Text,out tdsValue))
                {                  
                    double returnValue = BaroCompenstionOption.CaculateDensityWithTDS(tdsValue);
                    // Unlike load, which shows density with two decimals, the computed density is
                    // written with default formatting.
                    textBoxDensityValue.Text = returnValue.ToString();
                }
            }
        }


        /// <summary>
        /// Before close,the value on UI will be saved to database.
        /// </summary>
        /// <param name="sender">System.Object </param>
        /// <param name="e">System.EventArgs</param>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // A missing selection is stored as -1.
            m_baroCompensationOption.BaroLocationID = cboboxBarometerLocation.SelectedValue != null ? (int)cboboxBarometerLocation.SelectedValue : -1;

            m_baroCompensationOption.GravityType = (GravityType)comboBoxGravity.SelectedValue;
            double baroConstant;
            // baroConstant is reused for every parse; each field falls back to a fixed value when
            // its text is empty or unparsable: gravity 9.80665 (the same value the standard
            // gravity type writes), latitude 45.5069, altitude 0, density 1000 and TDS 0.
            m_baroCompensationOption.GravityValue = Double.TryParse(textBoxGravityValue.Text,out baroConstant) ? baroConstant : 9.80665;
            // Units are taken from the current application units, not from the units loaded with
            // the option, so the numbers are stored against whatever units are active now.
            m_baroCompensationOption.GravityUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.GravityUnit;
                

            m_baroCompensationOption.LatitudeValue = Double.TryParse(textBoxLatitudeValue.Text,out baroConstant) ? baroConstant : 45.5069;
            m_baroCompensationOption.LatitudeUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.LatitudeUnit;

            m_baroCompensationOption.AltitudeValue = Double.TryParse(textBoxAltitudeValue.Text, out baroConstant) ? baroConstant : 0d;
            m_baroCompensationOption.AltitudeUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.AltitudeUnit;


            m_baroCompensationOption.DensityType = (DensityType)comboBoxDensity.SelectedValue;
            m_baroCompensationOption.DensityValue = Double.TryParse(textBoxDensityValue.Text, out baroConstant) ? baroConstant : 1000d;
            m_baroCompensationOption.DensityUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.DensityUnit;

            m_baroCompensationOption.TDSValue = Double.TryParse(textBoxTDSValue.Text, out baroConstant) ? baroConstant : 0d;
            m_baroCompensationOption.TDSUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.TDSUnit;

            // IsNew on the loaded object decides whether the controller inserts a new record or
            // updates the existing one.
            if (m_baroCompensationOption.IsNew)
            {
                LocationController.GetInstance().SaveDefaultBaroCompensationOptions(m_baroCompensationOption);
            }
            else
            {
                LocationController.GetInstance().UpdateDefaultBaroCompensationOptions(m_baroCompensationOption);
            }

            Close();
        }

        /// <summary>
        /// Close the form without saving.
        /// </summary>
        /// <param name="sender">System.Object </param>
        /// <param name="e">System.EventArgs</param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// once gravity combobox changed,value  will be update up.
        /// </summary>
        /// <param name="sender">System.Object </param>
        /// <param name="e">System.EventArgs</param>
        private void comboBoxGravity_SelectedIndexChanged(object sender, EventArgs e)
        {            
            // The standard type hides the latitude and altitude panel and writes the fixed value;
            // any other type shows the panel and recomputes gravity, which changes nothing unless
            // both boxes parse.
            if ((GravityType)comboBoxGravity.SelectedValue == GravityType.StandardValue)
            {
                panelGravity.Visible = false;
                textBoxGravityValue.Text = 9.80665.ToString();
            }
            else
            {
                panelGravity.Visible = true;
                CaculateGravity();
            }
        }

        /// <summary>
        /// once density combobox changed,value  and controls visibility will be update up.
        /// </summary>
        /// <param name="sender">System.Object </param>
        /// <param name="e">System.EventArgs</param>
        private void comboBoxDensity_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only NewValue and SeaWater show an editable density box with its unit; every other
            // type shows the description label in its place.
            if (((DensityType)comboBoxDensity.SelectedValue == DensityType.NewValue) ||
                ((DensityType)comboBoxDensity.SelectedValue == DensityType.SeaWater))
            {
                labelDensityDescription.Visible = false;
                textBoxDensityValue.Visible = true;
                labelDensityUnit.Visible = true;
            }
            else
            {
                labelDensityDescription.Visible = true;
                textBoxDensityValue.Visible = false;
                labelDensityUnit.Visible = false;
            }

            if ((DensityType)comboBoxDensity.SelectedValue == DensityType.SeaWater)
            {
                // Sea water forces TDS to the option's minimum and locks the box; leaving sea
                // water re-enables it but keeps whatever TDS text is there.
                textBoxTDSValue.Text = BaroCompenstionOption.MinimumTDS.ToString();
                textBoxTDSValue.Enabled = false;
            }
            else
            {
                textBoxTDSValue.Enabled = true;
            }
        }

        /// <summary>
        /// once Latitude textbox changed,gravity and value  will be update up.
        /// </summary>
        /// <param name="sender">System.Object </param>
        /// <param name="e">System.EventArgs</param>
        private void textBoxLatitudeValue_NumericValueChanged(object sender, EventArgs e)
        {
            // Recomputes without checking the gravity type, so the gravity text follows latitude
            // whenever both latitude and altitude parse.
            CaculateGravity();
        }

        /// <summary>
        /// once Altitude textbox changed,gravity and value  will be update up.
        /// </summary>
        /// <param name="sender">System.Object </param>
        /// <param name="e">System.EventArgs</param>
        private void textBoxAltitudeValue_NumericValueChanged(object sender, EventArgs e)
        {
            // Same rule as for latitude: both boxes must parse before gravity changes.
            CaculateGravity();
        }

        /// <summary>
        /// once tds textbox changed,density and value  will be update up.
        /// </summary>
        /// <param name="sender">System.Object </param>
        /// <param name="e">System.EventArgs</param>
        private void textBoxTDSValue_NumericValueChanged(object sender, EventArgs e)
        {
            // Runs for any density type, so the density text follows TDS even when the density box
            // is hidden.
            CaculateDensity();
        }

    }
}
