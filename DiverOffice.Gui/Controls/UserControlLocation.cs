/*
 * Edits one location's settings: whether it is a regular or a barometer location, its cable length
 * (entered by the user or calculated), its top of casing and the barometer location it is linked
 * to. StartUserControlLocation loads the location through LocationController, converts its lengths
 * into the application's length unit and fills the controls while the event handlers are detached
 * and saving is off. After that, almost every edit (a text box value, a radio button click, a
 * combo box selection) goes into SaveLocation. SaveLocation builds a copy of the stored location
 * from the current controls, validates it, and picks one of three controller calls depending on
 * whether the type stayed regular, went from baro to regular, or went from regular to baro. The
 * two click flags stop the combo box from saving while a type switch refills it. GetInstance hands
 * out one shared instance.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using DiverOffice.BL;


namespace DiverOffice.Gui.Controls
{
    /// <summary>
    /// Represents a location control for diver office gui. 
    /// This usercontrol lets the user select the location type (regular or barometer),
    /// set the cable length, the top of casing and the barometer location,
    /// and stores every change directly.
    /// </summary>
    public partial class UserControlLocation : UserControl
    {
	    /// <summary>
	    /// Property names of Location used to bind the barometer combo box; SelectedValue is later
	    /// parsed as an int, so the value member must hold an integer id.
	    /// </summary>
	    private const string NAMEOFDISPLAYMEMBER = "Name";
	    private const string NAMEOFVALUEMEMBER = "ID";
        /// <summary>
        /// Id of the location being edited; set by StartUserControlLocation and stays 0 until then.
        /// </summary>
        private int m_locationID = 0;
        /// <summary>
        /// Gate checked by SaveLocation(string, string); it is false while StartUserControlLocation
        /// fills the controls, so the value-changed events fired by populating write nothing back.
        /// </summary>
        private bool m_shouldSave;
        private LocationController m_locationController = null;
        /// <summary>
        /// Backing field for GetInstance; created on the first call.
        /// </summary>
        private static UserControlLocation m_userControlLocation;
        /// <summary>
        /// Type as currently shown in the UI; when true, PopulateBarometerLocation leaves the combo
        /// box empty.
        /// </summary>
        private bool m_currentIsBaro;
        /// <summary>
        /// True only while the baro radio button's click handler runs;
        /// CboboxBarometerLocation_SelectedIndexChanged skips its save while this or the regular
        /// flag is set, so refilling the list does not store a half-switched state.
        /// </summary>
        private bool m_radioButtonBaroClick = false;
        private bool m_radioButtonRegularClick = false;

        #region UserControlLocation

        
	    /// <summary>
	    /// Constructor
	    /// </summary>
	    public UserControlLocation()
	    {
		    InitializeComponent();
            
            // These settings replace the designer values: all three boxes accept negative input
            // and the range -1000000 to 1000000.
            decimalTextBoxtCableLength.AllowNegative = true;
            decimalTextBoxtCableLength.Maximum = (decimal)1000000;
            decimalTextBoxtCableLength.Minimum = (decimal)-1000000;
            numericTextBoxCalculatedCableLength.AllowNegative = true;
            numericTextBoxCalculatedCableLength.Maximum = (decimal)1000000;
            numericTextBoxCalculatedCableLength.Minimum = (decimal)-1000000;
            decimalTextBoxTopOfCasing.AllowNegative = true;
            decimalTextBoxTopOfCasing.Maximum = (decimal)1000000;
            decimalTextBoxTopOfCasing.Minimum = (decimal)-1000000;
            // The compensation option group is shown only when a license is loaded and it enables
            // custom water density; a null License gives false.
            groupBoxBaroCompensationOption.Visible = ApplicationController.License?.EnableCustomWaterDensity ?? false; 
            // Adds the handlers that are not wired in the designer. It must stay paired with
            // DisableEvents, because each extra call adds every handler once more and each change
            // would then save more than once.
            EnableEvents();            
	    }



        /// <summary>
        /// Raised by SaveLocation after a location changes type, with a null sender and null event
        /// args.
        /// </summary>
        public event System.EventHandler LocationTypeChanged;

        #endregion

        #region private SaveLocation related functions
        /// <summary>
        /// Occurs when a decimal textbox value has changed
        /// </summary>
        /// <param name="sender">Sender who activated the event</param>
        /// <param name="e">EventArgs for the event</param>
        private void DecimalTextBoxDifferenceManualDiver_DecimalValueChanged(object sender, EventArgs e)
        {
            // SaveLocation(string, string) catches and shows errors from the save itself; these
            // catches cover anything thrown outside that block, such as reading the control
            // values.
            try
            {
                SaveLocation();
            }
            catch (CommunicationException ce)
            {
                ResourceManagerWrapper.ShowCommunicationError(ce);
            }
            catch (DataBLException de)
            {
                ResourceManagerWrapper.ShowDBError(de.Message, de);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
        }

        /// <summary>
        /// Occurs when a decimal textbox value has changed
        /// </summary>
        /// <param name="sender">Sender who activated the event</param>
        /// <param name="e">EventArgs for the event</param>
        private void DecimalTexBoxTopOfCasing_DecimalValueChanged(object sender, EventArgs e)
        {
            // Same wrapper as the other value-changed handlers; every edit of the top of casing is
            // saved at once.
            try
            {
                SaveLocation();
            }
            catch (CommunicationException ce)
            {
                ResourceManagerWrapper.ShowCommunicationError(ce);
            }
            catch (DataBLException de)
            {
                ResourceManagerWrapper.ShowDBError(de.Message, de);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
        }

        /// <summary>
        /// Occurs when a decimal textbox value has changed
        /// </summary>
        /// <param name="sender">Sender who activated the event</param>
        /// <param name="e">EventArgs for the event</param>
        private void DecimalTextBoxtCableLength_DecimalValueChanged(object sender, EventArgs e)
        {
            // Saves the cable length as soon as the value changes; the whole location is written,
            // not just this field.
            try
            {
                SaveLocation();
            }
            catch (CommunicationException ce)
            {
                ResourceManagerWrapper.ShowCommunicationError(ce);
            }
            catch (DataBLException de)
            {
                ResourceManagerWrapper.ShowDBError(de.Message, de);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
        }

        #endregion

        #region private functions
        /// <summary>
        /// Add event handles
        /// </summary>
        private void EnableEvents()
        {
            // Removal in DisableEvents uses new delegate instances; this works because delegates
            // compare equal when target and method match.
            cboboxBarometerLocation.SelectedIndexChanged += new System.EventHandler(CboboxBarometerLocation_SelectedIndexChanged);
            radioButtonDiverTypeBaro.MouseClick += new System.Windows.Forms.MouseEventHandler(RadioButtonDiverTypeBaro_MouseClick);
            radioButtonDiverTypeRegular.MouseClick += new System.Windows.Forms.MouseEventHandler(radioButtonDiverTypeRegular_MouseClick);
            decimalTextBoxtCableLength.DecimalValueChanged += new System.EventHandler(DecimalTextBoxtCableLength_DecimalValueChanged);
            numericTextBoxCalculatedCableLength.NumericValueChanged += new EventHandler(NumericTextBoxCalculatedCableLength_NumericValueChanged);
            decimalTextBoxTopOfCasing.DecimalValueChanged += new System.EventHandler(DecimalTexBoxTopOfCasing_DecimalValueChanged);
            // A static event: subscribing keeps this instance referenced by
            // FormDefaultBaroCompensationOption until DisableEvents removes the handler.
            FormDefaultBaroCompensationOption.LocationBarometerChanged += new EventHandler(FormDefaultBaroCompensationOption_LocationBarometerChanged);
        }

        private void RadioButtonQAQCOptionDefault_CheckedChanged(object sender, EventArgs e)
        {
            SaveLocation();
        }

        private void RadioButtonBaroQAQCOptionDefault_CheckedChanged(object sender, EventArgs e)
        {
            SaveLocation();
        }

        /// <summary>
        /// Remove event handles
        /// </summary>
        private void DisableEvents()
        {
            cboboxBarometerLocation.SelectedIndexChanged -= new System.EventHandler(CboboxBarometerLocation_SelectedIndexChanged);
            radioButtonDiverTypeBaro.MouseClick -= new System.Windows.Forms.MouseEventHandler(RadioButtonDiverTypeBaro_MouseClick);
            radioButtonDiverTypeRegular.MouseClick -= new System.Windows.Forms.MouseEventHandler(radioButtonDiverTypeRegular_MouseClick);

            decimalTextBoxtCableLength.DecimalValueChanged -= new System.EventHandler(DecimalTextBoxtCableLength_DecimalValueChanged);
            numericTextBoxCalculatedCableLength.NumericValueChanged -= new EventHandler(NumericTextBoxCalculatedCableLength_NumericValueChanged);
            decimalTextBoxTopOfCasing.DecimalValueChanged -= new System.EventHandler(DecimalTexBoxTopOfCasing_DecimalValueChanged);
            FormDefaultBaroCompensationOption.LocationBarometerChanged -= new EventHandler(FormDefaultBaroCompensationOption_LocationBarometerChanged);
        }

        /// <summary>
        /// Initialize all controls for location settings
        /// </summary>
        /// <param name="locationID">Id for the location that we want to work on</param>
        public void StartUserControlLocation(int locationID)
        {
            // Saving is turned off first so the values written into the controls below do not
            // trigger SaveLocation.
            m_shouldSave = false;
            m_locationID = locationID;
            m_locationController = LocationController.GetInstance();
            // Setting this text fires LabelCableLengthUnit_TextChanged, which copies the unit to
            // the calculated cable length label.
            labelCableLengthUnit.Text = ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthUnit.GuiName;
            labelTopOfCasingUnit.Text = ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthUnit.GuiName;
            // The designer-wired handlers stay attached; RadioButtonUser_CheckedChanged is
            // detached separately inside PopulateLocationSettings.
            DisableEvents();
            // GetLocation returns null for an unknown id, and the following lines read the result,
            // so the id must exist.
            Location location = GetLocation(m_locationID);
            // Polulate location settings
            PopulateLocationSettings(location);
            // Must be set before PopulateBarometerLocation, which leaves the list empty for a
            // barometer location.
            m_currentIsBaro = location.IsBaro;
            // Populate barometer location
            PopulateBarometerLocation();
            // Select barometer location
            cboboxBarometerLocation.SelectedIndex = GetBaroLocationListIndex(location.BaroLocationID);
            // Handlers go back on and saving is enabled only after every control holds the stored
            // values.
            EnableEvents(); 
            m_shouldSave = true;
        }

        /// <summary>
        /// Lazily creates a single control on the first call; later calls return that same object.
        /// Instances made with new are not tracked here.
        /// </summary>
        public static UserControlLocation GetInstance()
        {
            if(m_userControlLocation == null)
            {
                m_userControlLocation = new UserControlLocation();
            }
            
            return m_userControlLocation;
        }

        /// <summary>
        /// Reset location editing.
        /// </summary>
        private void Cancel()
        {
            try
            {
                // Reloads the stored location and refills the controls, discarding any value that
                // has not been saved. The barometer list itself is not rebuilt.
                PopulateLocationSettings(GetLocation(m_locationID));
            }
            catch (CommunicationException ce)
            {
                 ResourceManagerWrapper.ShowCommunicationError(ce);
            }
            catch (DataBLException de)
            {
                ResourceManagerWrapper.ShowDBError(de.Message, de);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
        }

        /// <summary>
        /// Gets the location based on the sent in id
        /// </summary>
        /// <param name="locationID">The id for the locaiton we would like to get</param>
        /// <returns>The location</returns>
        private Location GetLocation(int locationID)
        {
            // The controller is fetched again on each call, so this works even before
            // StartUserControlLocation has set the field.
            m_locationController = LocationController.GetInstance();
            if (!m_locationController.DoesLocationExist(locationID))
            {
                return null;
            }
            // The converted values are written onto the object returned by the controller;
            // SaveLocation wraps the result in new Location(...) before changing it.
            Location location = m_locationController.GetLocation(locationID);
            // Convert all values to the application unit
            if (location.TopOfCasing != null)
                location.TopOfCasing = UnitConvertWrapper.ConvertValueUnitToApplicationUnit(location.TopOfCasing, ParameterType.LengthDimension);
            if (location.CableLength != null)
                location.CableLength = UnitConvertWrapper.ConvertValueUnitToApplicationUnit(location.CableLength, ParameterType.LengthDimension);
            if (location.CalculatedCableLength != null)
                location.CalculatedCableLength = UnitConvertWrapper.ConvertValueUnitToApplicationUnit(location.CalculatedCableLength, ParameterType.LengthDimension);
            return location;
        }

        /// <summary>
        /// Tells if the location is a baro or a flowman.
        /// </summary>
        /// <param name="locationId">The id for the location</param>
        /// <returns>True if the location is a baro or a flowman</returns>
        public bool IsBaroOrFlowman(int locationId)
        {
            // True for a barometer location, or when the logger type equals the Flowman enum
            // value.
            Location location = new Location(GetLocation(locationId));
            return location.IsBaro || location.LoggerSettings.LoggerType == (int)Logger.ELoggerType.Flowman;
        }

        /// <summary>
        /// Stores the new location settings
        /// </summary>
        /// <param name="cableLengthText">The cable length to store</param>
        /// <param name="topOfCasingText">The top of casing to store</param>
        private bool SaveLocation(string cableLengthText, string topOfCasingText)
        {
            // Starts as true, so when m_shouldSave is false nothing is written and the call still
            // reports success.
            bool LocationSaved = true;
            if(m_shouldSave)
            {
                try
                {
			        // Validation gets the chosen type and the raw strings; on failure a warning is
			        // shown, nothing is written and false is returned.
			        if(m_locationController.ValidateLocationData(radioButtonDiverTypeBaro.Checked, topOfCasingText, cableLengthText))
                    {
				        bool currentIsBaro;
				        // The type before the change comes from the stored location, not from
				        // m_currentIsBaro, so the comparisons below measure the change against
				        // what is persisted.
				        Location locationAfterChange = new Location(GetLocation(m_locationID));
				        currentIsBaro = locationAfterChange.IsBaro;
				        locationAfterChange.IsBaro = radioButtonDiverTypeBaro.Checked;
				        // The calculated length is used only when that option is chosen and a
				        // value exists; with Calculated checked but an empty box, this is false.
				        locationAfterChange.UseCalculatedCableLength = radioButtonCalculated.Checked && numericTextBoxCalculatedCableLength.NumericValue != null;

                        // A barometer link is taken only for a regular location that has a
                        // selected item; with nothing selected, the stored BaroLocationID is kept.
                        if (cboboxBarometerLocation.Items.Count > 0 && locationAfterChange.IsBaro == false && cboboxBarometerLocation.SelectedValue != null)
                        {
                            int barolocationid;
                            // if value cannot be converted cancel is most likely the reason
                            try
                            {
                                // A failed parse gives 0, which passes the check below and is
                                // stored as the barometer location id.
                                barolocationid = int.Parse(cboboxBarometerLocation.SelectedValue.ToString());
                            }
                            catch (Exception)
                            {
                                barolocationid = 0;
                            }
                            // Negative ids are never stored; the location's previous
                            // BaroLocationID then stays in place.
                            if (barolocationid >= 0)
                            {
                                locationAfterChange.BaroLocationID = barolocationid;
                            }
				        }
				        // A baro location can never have a barometer location.
				        if(locationAfterChange.IsBaro == true)
				        {
					        locationAfterChange.BaroLocationID = null;
				        }

				        if(locationAfterChange.IsBaro==false)
				        {

					        // Store the cable length and the top of casing.
                            string sLengthUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthUnit.ExportName;
					        // An empty or whitespace-only text clears the cable length to null.
					        if(cableLengthText.Trim().Equals(string.Empty) == false)
					        {
						        double LengthValue = Convert.ToDouble(cableLengthText.Trim());
						        if(locationAfterChange.CableLength == null)
						        {
							        locationAfterChange.CableLength = new ValueUnit(LengthValue, sLengthUnit);
						        }
						        else
						        {
							        locationAfterChange.CableLength.Value = LengthValue;
						        }
					        }
					        else
					        {
						        locationAfterChange.CableLength = null;
					        }
					        // Same rule for the top of casing: empty text stores null, otherwise
					        // the value is created or overwritten.
					        if(topOfCasingText.Trim().Equals(string.Empty) == false)
					        {
						        double TopValue = Convert.ToDouble(topOfCasingText);
						        if(locationAfterChange.TopOfCasing == null)
						        {
							        locationAfterChange.TopOfCasing = new ValueUnit(TopValue, sLengthUnit);
						        }
						        else
						        {
							        locationAfterChange.TopOfCasing.Value = TopValue;
						        }
					        }
					        else
					        {
						        locationAfterChange.TopOfCasing = null;
					        }
				        }

				        // Decision table: stored regular and still regular gives ModifyLocation;
				        // stored baro now regular gives ModifyLocationFromBaroToRegular; stored
				        // regular now baro gives ModifyLocationFromRegularToBaro. A location that
				        // was baro and stays baro gets no controller call at all.
				        if((locationAfterChange.IsBaro == currentIsBaro) && (currentIsBaro == false))
				        {
                            m_locationController.ModifyLocation(locationAfterChange); 
				        }
				        if((locationAfterChange.IsBaro != currentIsBaro) && (currentIsBaro == true))
				        {
                            m_locationController.ModifyLocationFromBaroToRegular(locationAfterChange);

					        // Subscribers are told of the type change after the controller has
					        // stored it; the sender and the args are both null.
					        LocationTypeChanged.Invoke(null, null);
				        }
				        if(locationAfterChange.IsBaro != currentIsBaro && currentIsBaro==false)
				        {
					        m_locationController.ModifyLocationFromRegularToBaro(locationAfterChange);

					        LocationTypeChanged.Invoke(null, null);
				        }
                    }
                    else
                    {
                        MessageBox.Show(AppStrings.appMsgLocationSettingInformationError, ResourceManagerWrapper.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        LocationSaved = false;
                    }
                }
                catch (Exception e)
                {
                    // Any exception from validation or storage is shown with its full text here
                    // and turned into false, so the callers' catch blocks never see it.
                    LocationSaved = false;
                    ResourceManagerWrapper.ShowCommonError(e.ToString(), e);
                }
            }
            return LocationSaved;
        }

        /// <summary>
        /// Gets the user input and then tells the SaveLocation to store them
        /// </summary>
        /// <returns>If the location is savd or not</returns>
        private bool SaveLocation()
        {
            // Check for null to prevent a crash when saving an invalid cable length.
            string sCableLength = "";
            // A null value becomes an empty string, which SaveLocation(string, string) treats as
            // clearing the cable length.
            if (decimalTextBoxtCableLength.DecimalValue != null)
            {
                sCableLength = decimalTextBoxtCableLength.DecimalValue.ToString();
            }
            // Check for null to prevent a crash when saving an invalid calculated cable length.
            string sCalculatedCableLength = "";
            if (numericTextBoxCalculatedCableLength.NumericValue != null)
            {
                sCalculatedCableLength = numericTextBoxCalculatedCableLength.NumericValue.ToString();
            }
            string sTopOfCasing = "";
            // Check for null to prevent a crash when saving an invalid top of casing.
            if (decimalTextBoxTopOfCasing.DecimalValue != null)
            {
                sTopOfCasing = decimalTextBoxTopOfCasing.DecimalValue.ToString();
            }
            // Only the cable length and the top of casing are passed as text; the calculated
            // length is read from its control inside the save.
            return SaveLocation( sCableLength, sTopOfCasing);
        }

        /// <summary>
        /// Gets all the information for the sent in location and adds it to the controls
        /// </summary>
        /// <param name="location">The location that should be taken info from</param>
        private void PopulateLocationSettings(Location location)
        {
            // Setting these fires radioButtonLSDiverTypeBaro_CheckedChanged from the designer,
            // which toggles the same enabled states that are set explicitly further down.
            radioButtonDiverTypeRegular.Checked = !location.IsBaro;
            radioButtonDiverTypeBaro.Checked = location.IsBaro;
            
            labelLocationName.Text = location.Name;

            // The boxes are cleared first, so a null value leaves them empty instead of showing
            // the previous location's value.
            decimalTextBoxtCableLength.Clear();
            decimalTextBoxTopOfCasing.Clear();
            numericTextBoxCalculatedCableLength.Clear();
            if(location.CableLength != null)
            {
                // Values are rounded to four decimals after the unit conversion, e.g. 12.345678
                // shows as 12.3457.
                decimalTextBoxtCableLength.DecimalValue = Math.Round(location.CableLength.Value, 4);
            }
            if(location.TopOfCasing != null)
            {
                decimalTextBoxTopOfCasing.DecimalValue = Math.Round(location.TopOfCasing.Value, 4);
            }
            // A calculated length is shown only for a regular location; otherwise the Calculated
            // option cannot be chosen.
            if(location.CalculatedCableLength != null && location.IsBaro==false)
            {
                numericTextBoxCalculatedCableLength.NumericValue = Math.Round(location.CalculatedCableLength.Value, 4);
                radioButtonCalculated.Enabled = true;
            }
            else
            {
                radioButtonCalculated.Enabled = false;
            }
            // Both radio buttons share this handler; it is detached so that setting the pair does
            // not call SaveLocation while only one of the two has been updated.
            radioButtonCalculated.CheckedChanged -= RadioButtonUser_CheckedChanged;
            radioButtonUser.CheckedChanged -= RadioButtonUser_CheckedChanged;
            radioButtonCalculated.Checked = location.UseCalculatedCableLength;
            radioButtonUser.Checked = location.UseCalculatedCableLength == false;
            radioButtonUser.CheckedChanged += RadioButtonUser_CheckedChanged;
            radioButtonCalculated.CheckedChanged += RadioButtonUser_CheckedChanged;
            if(location.IsBaro)
            {
                // The length check keeps Substring from throwing on names shorter than four
                // characters; the label also needs the custom water density license.
                labelKNMI.Visible = (location.Name.Length >= 4 && location.Name.Substring(0, 4) == @"KNMI" ? ApplicationController.License?.EnableCustomWaterDensity ?? false : false);
            }
            else
            {
                labelKNMI.Visible = false;
            }

            // This assignment sets the label's final visibility, using the repository's KNMI
            // lookup for the current location id.
            if (radioButtonDiverTypeBaro.Checked)
            {
                labelKNMI.Visible = RepositoryController.Instance.IsKNMIBaro(m_locationID) ? ApplicationController.License?.EnableCustomWaterDensity ?? false : false;
            }
            else
            {
                labelKNMI.Visible = false;
            }

            // Only a regular location has a barometer list to select from; for a barometer
            // location the list is empty.
            if (location.IsBaro == false)
            {
                cboboxBarometerLocation.SelectedIndex = GetBaroLocationListIndex(location.BaroLocationID);
            }
            decimalTextBoxTopOfCasing.Enabled = !location.IsBaro;
            decimalTextBoxtCableLength.Enabled = !location.IsBaro;
            cboboxBarometerLocation.Enabled = !location.IsBaro;
            radioButtonUser.Enabled = !location.IsBaro;
            groupBoxBaroCompensationOption.Enabled = !location.IsBaro;

            // Sets the z-order: the picture and the group box go to the back and the vertical
            // reference label is drawn on top of them.
            pictureLocationSettings.SendToBack();
            groupBoxRegular.SendToBack();

	        // The datum name comes from the project's temporary project.
	        string sReference = ProjectController.Instance.TempProject.VerticalReferenceDatum.GuiName;
	        labelVerticalReference.Text = sReference;

	        labelVerticalReference.BringToFront();
        }

        /// <summary>
        /// Populates the barometer locations
        /// </summary>
        private void PopulateBarometerLocation()
        {
            // The DataSource is reset before Items.Clear, because WinForms does not allow changing
            // Items while a data source is bound.
            cboboxBarometerLocation.DataSource = null;
            cboboxBarometerLocation.Items.Clear();
            if (m_currentIsBaro)
            {
                return;
            }

            // The edited location is left out of its own list: with keys 3, 7 and 9 while editing
            // 7, the list holds 3 and 9, in the dictionary's enumeration order.
            Dictionary<int, Location> barometerlocation1 = m_locationController.GetBaroLocations();
            List<Location> barometerlocation = new List<Location>();

            foreach (var key in barometerlocation1.Keys)
            {
                if (key != m_locationID)
                {
                    barometerlocation.Add(barometerlocation1[key]);
                }
            }
            

            cboboxBarometerLocation.DataSource = barometerlocation;

            // SelectedValue depends on ValueMember; the value is parsed as an int by
            // GetBaroLocationListIndex and SaveLocation.
            cboboxBarometerLocation.DisplayMember = NAMEOFDISPLAYMEMBER;
            cboboxBarometerLocation.ValueMember = NAMEOFVALUEMEMBER;
        }

	    /// <summary>
	    /// Find the combobox list index which corresponds to a specific baro location.
	    /// </summary>
	    /// <param name="key">Location id</param>
	    /// <returns>Index in the barometer location combobox.</returns>
	    private int GetBaroLocationListIndex(int? key)
	    {
		    // iterate the list to find the correct baro location
		    // and return the index so that we know which index to select
		    // when populating the gui
		    if (key.HasValue == false)
		    {
			    // No id gives -1, which clears the combo box selection when it is assigned.
			    return -1;
		    }

		    for(int i = 0; i < cboboxBarometerLocation.Items.Count; i++)
		    {
			    // The search reads each id by selecting the item, so it moves the real selection
			    // and fires SelectedIndexChanged whenever that handler is attached. Callers
			    // therefore detach it or set a click flag. Example: for ids 3 and 9, searching for
			    // 9 selects index 0, then 1, and returns 1.
			    cboboxBarometerLocation.SelectedIndex = i;
                int idFromItem = int.Parse(cboboxBarometerLocation.SelectedValue.ToString());
                if (idFromItem == key.GetValueOrDefault() && key.HasValue)
                {
                    return i;
			    }
		    }
		    // Not found: the last item stays selected until the caller assigns the -1.
		    return -1;
	    }

	    /// <summary>
	    /// Find the combobox list index which corresponds to a specific reference location.
	    /// </summary>
	    /// <param name="key">Location id</param>
	    /// <returns>Index in the reference location combobox.</returns>
	    private int GetReferenceLocationListIndex(int? key)
	    {
		    if (key.HasValue == false)
		    {
			    return -1;
		    }

		    return -1;
	    }
        #endregion

        #region events

        private void buttonLSSave_Click(object sender, EventArgs e)
        {
            try
            { 
                // Values are already saved on each change; this saves the current control values
                // once more.
                SaveLocation();
            }
            catch (CommunicationException ce)
            {
                ResourceManagerWrapper.ShowCommunicationError(ce);
            }
            catch (DataBLException de)
            {
                ResourceManagerWrapper.ShowDBError(de.Message, de);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
        }

        /// <summary>
        /// Performs a cancel operation for the location settings
        /// </summary>
        /// <param name="sender">Sender who activated the event</param>
        /// <param name="e">EventArgs for the event</param>
	    private void ButtonLSCancel_Click(object sender, EventArgs e)
	    {
		    Cancel();
	    }

        /// <summary>
        /// If the radio button is checked, disable the fields depending on diver type
        /// </summary>
        /// <param name="sender">Sender who activated the event</param>
        /// <param name="e">EventArgs for the event</param>
	    private void radioButtonLSDiverTypeBaro_CheckedChanged(object sender, EventArgs e)
	    {
		    // Only the input fields are toggled here; the cable length option and the compensation
		    // group are handled in the click handlers and in PopulateLocationSettings.
		    decimalTextBoxTopOfCasing.Enabled = !radioButtonDiverTypeBaro.Checked;
		    decimalTextBoxtCableLength.Enabled = !radioButtonDiverTypeBaro.Checked;
		    cboboxBarometerLocation.Enabled = !radioButtonDiverTypeBaro.Checked;
	    }

        private void RadioButtonDiverTypeBaro_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // The flag is set first so the combo box changes below do not save; the single
                // SaveLocation call further down stores the switch.
                m_radioButtonBaroClick = true;
                // Checked is read after the click has been processed, so it reflects the new
                // state.
                if (radioButtonDiverTypeBaro.Checked)
                {
                    radioButtonDiverTypeRegular.Checked = false;
                    m_currentIsBaro = true;
                    cboboxBarometerLocation.DataSource = null;
                    cboboxBarometerLocation.Items.Clear();
                }
                else
                {
                    radioButtonDiverTypeRegular.Checked = true;
                    m_currentIsBaro = false;
                    PopulateBarometerLocation();
                    // The selection is restored from the stored barometer link of the location.
                    cboboxBarometerLocation.SelectedIndex = GetBaroLocationListIndex(GetLocation(m_locationID).BaroLocationID);
                }
                // The type is saved before the compensation group is enabled or disabled.
                SaveLocation();
                // The compensation options apply to regular locations only.
                groupBoxBaroCompensationOption.Enabled = radioButtonDiverTypeBaro.Checked ? false : true;
                m_radioButtonBaroClick = false;
            }
            catch (CommunicationException ce)
            {
                ResourceManagerWrapper.ShowCommunicationError(ce);
            }
            catch (DataBLException de)
            {
                ResourceManagerWrapper.ShowDBError(de.Message, de);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                // The flag is cleared even when an error was shown, so later combo box changes
                // save again.
                m_radioButtonBaroClick = false;
            }
        }

        private void radioButtonDiverTypeRegular_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                m_radioButtonRegularClick = true;
                if (radioButtonDiverTypeRegular.Checked)
                {
                    // Switching to regular needs confirmation. On Cancel, the radio buttons return
                    // to baro and the method returns without saving; the finally block still
                    // clears the flag.
                    if (MessageBox.Show(AppStrings.appMsgLocationBaroToRegular, ResourceManagerWrapper.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    {
                        radioButtonDiverTypeBaro.Checked = false;
                        m_currentIsBaro = false;
                        PopulateBarometerLocation();
                        cboboxBarometerLocation.SelectedIndex = GetBaroLocationListIndex(GetLocation(m_locationID).BaroLocationID);
                    }
                    else
                    {
                        radioButtonDiverTypeBaro.Checked = true;
                        m_currentIsBaro = true;
                        radioButtonDiverTypeRegular.Checked = false;
                        m_radioButtonRegularClick = false;
                        return;
                    }
                }
                else
                {
                    // Not checked after the click, so the control falls back to baro and its
                    // barometer list is unbound.
                    radioButtonDiverTypeBaro.Checked = true;
                    m_currentIsBaro = true;
                    cboboxBarometerLocation.DataSource = null;
                }
                SaveLocation();
                groupBoxBaroCompensationOption.Enabled = radioButtonDiverTypeRegular.Checked;
                m_radioButtonRegularClick = false;
            }
            catch (CommunicationException ce)
            {
                ResourceManagerWrapper.ShowCommunicationError(ce);
            }
            catch (DataBLException de)
            {
                ResourceManagerWrapper.ShowDBError(de.Message, de);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                m_radioButtonRegularClick = false;
            }
        }



        /// <summary>
        /// Stores the selected index
        /// </summary>
        /// <param name="sender">Sender who activated the event</param>
        /// <param name="e">EventArgs for the event</param>
        private void CboboxBarometerLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A wait cursor is shown during the save; finally restores the default cursor.
            Cursor = Cursors.WaitCursor;
            try
            {
                // Only selections made by the user are saved, not those made while a type-switch
                // handler refills the list.
                if (m_radioButtonBaroClick == false && m_radioButtonRegularClick == false)
                {
                    SaveLocation();
                }
            }
            catch (CommunicationException ce)
            {
                ResourceManagerWrapper.ShowCommunicationError(ce);
            }
            catch (DataBLException de)
            {
                ResourceManagerWrapper.ShowDBError(de.Message, de);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
            finally
            {
                Cursor = Cursors.Default;

            }
        }

        /// <summary>
        /// Shows the cable length unit also for the calculated cable length
        /// </summary>
        /// <param name="sender">Sender who activated the event</param>
        /// <param name="e">EventArgs for the event</param>
	    private void LabelCableLengthUnit_TextChanged(object sender, EventArgs e)
	    {
		    // Keeps the calculated length's unit the same as the user length's unit.
		    labelCalculatedCableLengthUnit.Text = labelCableLengthUnit.Text;
	    }

        /// <summary>
        /// Enables the cable length field when the user value is chosen
        /// and stores the location
        /// </summary>
        /// <param name="sender">Sender who activated the event</param>
        /// <param name="e">EventArgs for the event</param>
        private void RadioButtonUser_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons use this handler, so one switch runs it twice (once for the
            // button that unchecks and once for the one that checks), which gives two saves. The
            // text box can be edited only while the user value is chosen.
            decimalTextBoxtCableLength.Enabled = radioButtonUser.Checked;
            SaveLocation();
        }

        private void NumericTextBoxCalculatedCableLength_NumericValueChanged(object sender, EventArgs e)
        {
            // Every change of the calculated length is saved at once, the same way as the other
            // value boxes.
            Cursor = Cursors.WaitCursor;
                try
                {
                    SaveLocation();
                }
                catch (CommunicationException ce)
                {
                    ResourceManagerWrapper.ShowCommunicationError(ce);
                }
                catch (DataBLException de)
                {
                    ResourceManagerWrapper.ShowDBError(de.Message, de);
                }
                catch (Exception ex)
                {
                    ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
                }
            Cursor = Cursors.Default;
        }
      
        #endregion


        private void ButtonBaroCompOptionSet_Click(object sender, EventArgs e)
        {
            // The dialog gets the id and the top of casing already converted to the application
            // unit; it is shown modally and disposed when closed.
            FormBaroCompensationParameters formBaroCompensationParameters = new FormBaroCompensationParameters( m_locationID, GetLocation(m_locationID).TopOfCasing);
            formBaroCompensationParameters.ShowDialog();
            formBaroCompensationParameters.Dispose();
        }

        private void FormDefaultBaroCompensationOption_LocationBarometerChanged(object sender, EventArgs e)
        {
            var location = GetLocation(m_locationID);
            // The location may no longer exist, in which case the selection is left as it is.
            if(location != null)
            {
                // The handler is detached so the search in GetBaroLocationListIndex and the final
                // selection do not save; finally reattaches it even if the search throws.
                cboboxBarometerLocation.SelectedIndexChanged -= CboboxBarometerLocation_SelectedIndexChanged;
                try
                {
                    cboboxBarometerLocation.SelectedIndex = GetBaroLocationListIndex(location.BaroLocationID);
                }
                finally
                {
                    cboboxBarometerLocation.SelectedIndexChanged += CboboxBarometerLocation_SelectedIndexChanged;
                }
            }
        }
    }
}
