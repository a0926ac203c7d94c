using System;
using System.Windows.Forms;
using DiverOffice.BL;

namespace DiverOffice.Gui
{
    /// <summary>
    /// This class is the units form where the user can change the Diver-Office measurement units.
    /// </summary>
    public partial class FormUnits : Form
    {
        private ApplicationUnitController m_applicationUnitController;
        
        /// <summary>
        /// Construct the units form.
        /// </summary>
        public FormUnits()
        {
            m_applicationUnitController = ApplicationUnitController.GetInstance();
            InitializeComponent();
        }

        /// <summary>
        /// Close the form by the Cancel button click.
        /// </summary>
        /// <param name="sender">The object sending this event.</param>
        /// <param name="e">The event arguments.</param>
        private void ButtonClose_Click(object sender, EventArgs e)
        {
            // Closing goes through FormClosing, so unsaved changes still prompt here.
            Close();
        }

        /// <summary>
        /// Open the help file by the Help button click.
        /// </summary>
        /// <param name="sender">The object sending this event.</param>
        /// <param name="e">The event arguments.</param>
        private void ButtonHelp_Click(object sender, EventArgs e)
        {
            // The cursor is restored in finally, whether or not opening the help succeeds.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                HelpManager.GetInstance().OpenHelp( this, "Diver-Office_UsersManual.1.34.html" );
            }
            catch (Exception exception)
            {
                // A failure to open help is reported but leaves the dialog open.
                ResourceManagerWrapper.ShowBLCustomError( AppStrings.appMsgHelpFileNotFound, exception );
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Save the new values by the Save button click.
        /// </summary>
        /// <param name="sender">The object sending this event.</param>
        /// <param name="e">The event arguments.</param>
        private void ButtonSave_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // The argument order must match AreApplicationUnitsChanged so the closing check
                // compares like with like.
                m_applicationUnitController.SaveApplicationUnits
                        ( (int)comboBoxLength.SelectedValue,
                          (int)comboBoxPressure.SelectedValue,
                          (int)comboBoxTemperature.SelectedValue,
                          (int)comboBoxConductivity.SelectedValue,
                          (int)comboBoxAltitude.SelectedValue );

                // This is reached only if the save did not throw, so a failed save leaves the
                // dialog open. Setting DialogResult on a modal dialog closes it, which raises
                // FormClosing and its unsaved-change check.
                DialogResult = DialogResult.Yes;
            }
            catch( CommunicationException error )
            {
                ResourceManagerWrapper.ShowCommunicationError( error );
            }
            catch( DataBLException error )
            {
                ResourceManagerWrapper.ShowDBError( error.Message, error );
            }
            catch( Exception error )
            {
                ResourceManagerWrapper.ShowCommonError( error.Message, error );
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Change the length unit combo-box value by a change in pressure unit combo-box value.
        /// </summary>
        /// <param name="sender">The object sending this event.</param>
        /// <param name="e">The event arguments.</param>
        private void ComboBoxPressure_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Length is enabled only for the moment its value is copied from pressure, then locked
            // again.
            this.comboBoxLength.Enabled = true;
            this.comboBoxLength.SelectedValue = this.comboBoxPressure.SelectedValue;
            this.comboBoxLength.Enabled = false;
        }

        /// <summary>
        /// Handle the closing event of this form.
        /// </summary>
        /// <param name="sender">The object sending this event.</param>
        /// <param name="e">The event arguments.</param>
        private void FormUnits_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The arguments go in the same order as in SaveApplicationUnits: length, pressure,
            // temperature, conductivity, altitude. Each cast assumes its combo has a bound
            // selected value.
            if (comboBoxLength.SelectedValue == null ||
                comboBoxPressure.SelectedValue == null ||
                comboBoxTemperature.SelectedValue == null ||
                comboBoxConductivity.SelectedValue == null ||
                comboBoxAltitude.SelectedValue == null)
            {
                return;
            }
            bool isUnitChanged = m_applicationUnitController.AreApplicationUnitsChanged
                                    ( (int)comboBoxLength.SelectedValue,
                                      (int)comboBoxPressure.SelectedValue,
                                      (int)comboBoxTemperature.SelectedValue,
                                      (int)comboBoxConductivity.SelectedValue,
                                      (int)comboBoxAltitude.SelectedValue );
            if (isUnitChanged)
            {
                DialogResult result = MessageBox.Show( AppStrings.appMsgUnsavedApplicationUnits,
                                                       ResourceManagerWrapper.MessageBoxTitle,
                                                       MessageBoxButtons.YesNoCancel,
                                                       MessageBoxIcon.Question,
                                                       MessageBoxDefaultButton.Button1 );
                if (result == DialogResult.Yes)
                {
                    // Only a successful save sets DialogResult to Yes. If the save fails, its
                    // error is shown and the dialog stays open.
                    ButtonSave_Click( sender, e );
                    e.Cancel = DialogResult != DialogResult.Yes;
                }
                if (result == DialogResult.Cancel)
                {
                    // Cancel keeps the dialog open. No lets it close and discards the changes.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Open the help file by the F1 button click.
        /// </summary>
        /// <param name="sender">The object sending this event.</param>
        /// <param name="e">The event arguments.</param>
        private void FormUnits_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                // This fires from any focused control because the form has KeyPreview set.
                ButtonHelp_Click( sender, e );
            }
        }

        /// <summary>
        /// Load the form elements before the form is visible.
        /// </summary>
        /// <param name="sender">The object sending this event.</param>
        /// <param name="e">The event arguments.</param>
        private void FormUnits_Load(object sender, EventArgs e)
        {
            // This is cleared by any catch so that finally can close the form after the error is
            // shown.
            bool allOk = true;
            try
            {
                // The designer wires this handler, so it is detached while the combos are bound.
                // Otherwise, setting the pressure source and value would fire it and overwrite the
                // length selection halfway through loading.
                this.comboBoxPressure.SelectedIndexChanged -= new System.EventHandler( this.ComboBoxPressure_SelectedIndexChanged );

                this.comboBoxLength.DataSource = m_applicationUnitController.LengthUnits.AllUnits;
                this.comboBoxLength.DisplayMember = m_applicationUnitController.LengthUnits.DisplayMemberInDataTable;
                this.comboBoxLength.ValueMember = m_applicationUnitController.LengthUnits.ValueMemberInDataTable;
                this.comboBoxLength.SelectedValue = m_applicationUnitController.CurrentApplicationUnits.LengthUnit.UnitID;

                this.comboBoxPressure.DataSource = m_applicationUnitController.DiverPressureUnits.AllUnits;
                this.comboBoxPressure.DisplayMember = m_applicationUnitController.DiverPressureUnits.DisplayMemberInDataTable;
                this.comboBoxPressure.ValueMember = m_applicationUnitController.DiverPressureUnits.ValueMemberInDataTable;
                this.comboBoxPressure.SelectedValue = m_applicationUnitController.CurrentApplicationUnits.DiverPressureUnit.UnitID;

                this.comboBoxTemperature.DataSource = m_applicationUnitController.TemperatureUnits.AllUnits;
                this.comboBoxTemperature.DisplayMember = m_applicationUnitController.TemperatureUnits.DisplayMemberInDataTable;
                this.comboBoxTemperature.ValueMember = m_applicationUnitController.TemperatureUnits.ValueMemberInDataTable;
                this.comboBoxTemperature.SelectedValue = m_applicationUnitController.CurrentApplicationUnits.TemperatureUnit.UnitID;

                this.comboBoxConductivity.DataSource = m_applicationUnitController.ConductivityUnits.AllUnits;
                this.comboBoxConductivity.DisplayMember = m_applicationUnitController.ConductivityUnits.DisplayMemberInDataTable;
                this.comboBoxConductivity.ValueMember = m_applicationUnitController.ConductivityUnits.ValueMemberInDataTable;
                this.comboBoxConductivity.SelectedValue = m_applicationUnitController.CurrentApplicationUnits.ConductivityUnit.UnitID;

                this.comboBoxAltitude.DataSource = m_applicationUnitController.AltitudeUnits.AllUnits;
                this.comboBoxAltitude.DisplayMember = m_applicationUnitController.AltitudeUnits.DisplayMemberInDataTable;
                this.comboBoxAltitude.ValueMember = m_applicationUnitController.AltitudeUnits.ValueMemberInDataTable;
                this.comboBoxAltitude.SelectedValue = m_applicationUnitController.CurrentApplicationUnits.AltitudeUnit.UnitID;

                // Length follows pressure, so it takes the pressure unit's ID rather than its own
                // stored unit, and stays disabled so the user cannot pick it separately.
                comboBoxLength.SelectedValue = comboBoxPressure.SelectedValue;
                comboBoxLength.Enabled = false;

                // This panel is always hidden. Its flow-velocity combo is never bound or saved.
                this.panelPrecipEvapo.Visible = false;

                // The handler is reattached only after all five combos are bound. On an error the
                // form closes instead.
                this.comboBoxPressure.SelectedIndexChanged += new System.EventHandler( this.ComboBoxPressure_SelectedIndexChanged );;
            }
            catch( CommunicationException error )
            {
                allOk = false;
                ResourceManagerWrapper.ShowCommunicationError( error );
            }
            catch( DataBLException error )
            {
                allOk = false;
                ResourceManagerWrapper.ShowDBError( error.Message, error );
            }
            catch( Exception error )
            {
                allOk = false;
                ResourceManagerWrapper.ShowCommonError( error.Message, error );
            }
            finally
            {
                if( !allOk ) // Close the form if, and only if, an exception occurred
                {
                    Close();
                }
            }
        }
    }
}
